// Stand-in for the Unity components that the scripts use: camera, 2D physics bodies, colliders
// and joints (state only, nothing is simulated), sprites, audio, UI and the social API.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen's height spans twice orthographicSize around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * unitsPerPixel, c.z + position.z);
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    /// <summary>Keeps sleeping state, constraints and the velocities that forces give (as over one
    /// 0.02 s physics step, mass 1); nothing moves.</summary>
    public class Rigidbody2D : Component
    {
        bool sleeping;
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;
        public float angularVelocity;

        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
        public bool IsSleeping() => sleeping;

        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
            sleeping = false;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque * 0.02f;
            sleeping = false;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class HingeJoint2D : Behaviour
    {
        public bool useMotor;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool enabled = true;
    }

    /// <summary>Play prints the name of the sound's object.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() => Console.WriteLine((mute ? "[sound muted] " : "[sound] ") + gameObject.name);
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>The scene's OnClick list; the host invokes it when the button is pressed.</summary>
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }
}

/*
 * Holds per-stage flags as static ints, loaded from PlayerPrefs once by the first instance to
 * wake. Any later instance destroys its own GameObject before loading anything. The survivor is
 * kept across scene loads by DontDestroyOnLoad in Start. Other classes read the static fields
 * directly; for example, MainMenuManager unlocks chapter buttons when S12C, S24C or S36C is 1.
 */
using UnityEngine;


public class StageClearManager : MonoBehaviour {

    /// <summary>
    /// Null until the first Awake runs, so Instance returns null to any caller that runs before it.
    /// </summary>
    static StageClearManager instance = null;
    public static StageClearManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Each loads from the key with the same name, defaulting to 0. Nothing in this class writes
    /// them back.
    /// </summary>
    public static int S12FC, S24FC, S36FC, S48FC;

    /// <summary>
    /// S1C to S48C mirror keys with the same names, and a key that was never saved reads as 0.
    /// </summary>
    public static int S1C, S2C, S3C, S4C, S5C, S6C, S7C, S8C, S9C, S10C, S11C, S12C,
        S13C, S14C, S15C, S16C, S17C, S18C, S19C, S20C, S21C, S22C, S23C, S24C;
    public static int S25C, S26C, S27C, S28C, S29C, S30C, S31C, S32C, S33C, S34C, S35C, S36C;
    public static int S37C, S38C, S39C, S40C, S41C, S42C, S43C, S44C, S45C, S46C, S47C, S48C;

    void Awake()
    {
        // A later copy finds instance already set and removes itself, so the statics are not
        // reloaded by it.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
            S12FC = PlayerPrefs.GetInt("S12FC", 0);
            S24FC = PlayerPrefs.GetInt("S24FC", 0);
            S36FC = PlayerPrefs.GetInt("S36FC", 0);
            S48FC = PlayerPrefs.GetInt("S48FC", 0);

            S1C = PlayerPrefs.GetInt("S1C", 0);
            S2C = PlayerPrefs.GetInt("S2C", 0);
            S3C = PlayerPrefs.GetInt("S3C", 0);
            S4C = PlayerPrefs.GetInt("S4C", 0);
            S5C = PlayerPrefs.GetInt("S5C", 0);
            S6C = PlayerPrefs.GetInt("S6C", 0);
            S7C = PlayerPrefs.GetInt("S7C", 0);
            S8C = PlayerPrefs.GetInt("S8C", 0);
            S9C = PlayerPrefs.GetInt("S9C", 0);
            S10C = PlayerPrefs.GetInt("S10C", 0);
            S11C = PlayerPrefs.GetInt("S11C", 0);
            S12C = PlayerPrefs.GetInt("S12C", 0);
            S13C = PlayerPrefs.GetInt("S13C", 0);
            S14C = PlayerPrefs.GetInt("S14C", 0);
            S15C = PlayerPrefs.GetInt("S15C", 0);
            S16C = PlayerPrefs.GetInt("S16C", 0);
            S17C = PlayerPrefs.GetInt("S17C", 0);
            S18C = PlayerPrefs.GetInt("S18C", 0);
            S19C = PlayerPrefs.GetInt("S19C", 0);
            S20C = PlayerPrefs.GetInt("S20C", 0);
            S21C = PlayerPrefs.GetInt("S21C", 0);
            S22C = PlayerPrefs.GetInt("S22C", 0);
            S23C = PlayerPrefs.GetInt("S23C", 0);
            S24C = PlayerPrefs.GetInt("S24C", 0);
            
            S25C = PlayerPrefs.GetInt("S25C", 0);
            S26C = PlayerPrefs.GetInt("S26C", 0);
            S27C = PlayerPrefs.GetInt("S27C", 0);
            S28C = PlayerPrefs.GetInt("S28C", 0);
            S29C = PlayerPrefs.GetInt("S29C", 0);
            S30C = PlayerPrefs.GetInt("S30C", 0);
            S31C = PlayerPrefs.GetInt("S31C", 0);
            S32C = PlayerPrefs.GetInt("S32C", 0);
            S33C = PlayerPrefs.GetInt("S33C", 0);
            S34C = PlayerPrefs.GetInt("S34C", 0);
            S35C = PlayerPrefs.GetInt("S35C", 0);
            S36C = PlayerPrefs.GetInt("S36C", 0);
            
            S37C = PlayerPrefs.GetInt("S37C", 0);
            S38C = PlayerPrefs.GetInt("S38C", 0);
            S39C = PlayerPrefs.GetInt("S39C", 0);
            S40C = PlayerPrefs.GetInt("S40C", 0);
            S41C = PlayerPrefs.GetInt("S41C", 0);
            S42C = PlayerPrefs.GetInt("S42C", 0);
            S43C = PlayerPrefs.GetInt("S43C", 0);
            S44C = PlayerPrefs.GetInt("S44C", 0);
            S45C = PlayerPrefs.GetInt("S45C", 0);
            S46C = PlayerPrefs.GetInt("S46C", 0);
            S47C = PlayerPrefs.GetInt("S47C", 0);
            S48C = PlayerPrefs.GetInt("S48C", 0);
        }
    }

    void Start () {
        // Keeps the surviving instance across scene changes, so instance stays set and later
        // copies keep removing themselves.
        DontDestroyOnLoad(gameObject);
    }
}

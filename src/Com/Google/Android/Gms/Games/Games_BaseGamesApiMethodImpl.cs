/*
 * Wraps the Java class named in CLASS_NAME so C# code can hold an instance of it through the Java
 * object wrapper base class.
 */
using System;
namespace Com.Google.Android.Gms.Games {
	public class Games_BaseGamesApiMethodImpl<R> : global::Google.Developers.JavaObjWrapper where R : Com.Google.Android.Gms.Common.Api.Result  {

		const string CLASS_NAME = "com/google/android/gms/games/Games$BaseGamesApiMethodImpl";
		/// <summary>
		/// Adopts an existing Java object pointer rather than creating a new one.
		/// </summary>
		public Games_BaseGamesApiMethodImpl (IntPtr ptr) : base (ptr)
		{ }

		public Games_BaseGamesApiMethodImpl (Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1)
		{ CreateInstance (CLASS_NAME,new object[]{arg_GoogleApiClient_1});
		}
	}
}

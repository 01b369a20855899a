// Stand-in for NHN Toast Gamebase (sign-in): Initialize answers with the game server's address
// from the setting COLORSOCCER_SERVER; Login("google") signs in with a user id made once for this
// install (kept in PlayerPrefs) and a new access token each time.
using System;
using UnityEngine;

namespace Toast.Gamebase
{
    public enum GamebaseNetworkType
    {
        TYPE_NOT = -1,
        TYPE_MOBILE = 0,
        TYPE_WIFI = 1,
        TYPE_ANY = 2,
    }

    /// <summary>
    /// What went wrong; a call succeeded when its error is null.
    /// </summary>
    public class GamebaseError
    {
        public int code;
        public string domain;
        public string message;
    }

    public static class GamebaseCallback
    {
        public delegate void GamebaseDelegate<T>(T data, GamebaseError error);
    }

    public static class GamebaseResponse
    {
        public static class Launching
        {
            public class LaunchingInfo
            {
                public class AccessInfo
                {
                    public string serverAddress;
                }

                public class App
                {
                    public AccessInfo accessInfo = new AccessInfo();
                }

                public class GamebaseLaunching
                {
                    public App app = new App();
                }

                public GamebaseLaunching launching = new GamebaseLaunching();
            }
        }

        public static class Auth
        {
            public class AuthToken
            {
                public class Token
                {
                    public string accessToken;
                }

                public class Member
                {
                    public string userId;
                }

                public Token token = new Token();
                public Member member = new Member();
            }
        }
    }

    public static class Gamebase
    {
        private const string USER_ID_KEY = "Gamebase.StandIn.UserID";
        private const int NOT_SUPPORTED = 10;

        private static string _userID;
        private static string _accessToken;

        public static void Initialize(GamebaseCallback.GamebaseDelegate<GamebaseResponse.Launching.LaunchingInfo> callback)
        {
            string address = Environment.GetEnvironmentVariable("COLORSOCCER_SERVER");

            var launchingInfo = new GamebaseResponse.Launching.LaunchingInfo();
            launchingInfo.launching.app.accessInfo.serverAddress = string.IsNullOrEmpty(address) ? "http://127.0.0.1:18080" : address;

            callback(launchingInfo, null);
        }

        /// <summary>
        /// Signs in with Google; other providers are not supported here.
        /// </summary>
        public static void Login(string providerType, GamebaseCallback.GamebaseDelegate<GamebaseResponse.Auth.AuthToken> callback)
        {
            if (providerType != "google")
            {
                callback(null, new GamebaseError { code = NOT_SUPPORTED, domain = "Gamebase", message = "Provider not supported: " + providerType });
                return;
            }

            if (PlayerPrefs.HasKey(USER_ID_KEY) == false)
            {
                PlayerPrefs.SetString(USER_ID_KEY, Guid.NewGuid().ToString("N"));
                PlayerPrefs.Save();
            }

            _userID = PlayerPrefs.GetString(USER_ID_KEY);
            _accessToken = Guid.NewGuid().ToString("N");

            var authToken = new GamebaseResponse.Auth.AuthToken();
            authToken.token.accessToken = _accessToken;
            authToken.member.userId = _userID;

            callback(authToken, null);
        }

        public static bool IsSuccess(GamebaseError error)
        {
            return error == null;
        }

        public static string GetAccessToken()
        {
            return _accessToken;
        }

        public static string GetUserID()
        {
            return _userID;
        }

        public static class Network
        {
            /// <summary>
            /// This machine reaches the game's server through its own network: Wi-Fi for the game.
            /// </summary>
            public static GamebaseNetworkType GetNetworkType()
            {
                return GamebaseNetworkType.TYPE_WIFI;
            }
        }
    }
}

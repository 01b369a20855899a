/*
 * Groups the plugin's shared values: an object name string, numeric result codes, and enums for
 * Android permissions, callback names and network connection kinds.
 */
using UnityEngine;

namespace BelneLor
{
    public static class Constants
    {
        public const string UNITY_OBJECT = "BelneLorPlugin";

        public static class ResponseCode
        {
            /// <summary>
            /// Zero and one report ordinary outcomes, while the codes from -1000 downward name
            /// exception kinds, so a negative value marks a failure.
            /// </summary>
            public static int SUCCESS = 0;
            public static int USER_CANCELD = 1;

            public static int ILLEGAL_ARGUMENT_EXCEPTION = -1000;
            public static int JSON_PARSE_EXCEPTION = -1001;
            public static int NULL_REFERENCE_EXCEPTION = -1002;
        }

        public static class Android
        {
            /// <summary>
            /// No explicit values are given, so members number from 0 in declaration order,
            /// READ_CALENDAR being 0 and WRITE_EXTERNAL_STORAGE 23; inserting a member shifts every
            /// later value.
            /// </summary>
            public enum Permission
            {
                READ_CALENDAR,
                WRITE_CALENDAR,
                CAMERA,
                READ_CONTACTS,
                WRITE_CONTACTS,
                GET_ACCOUNTS,
                ACCESS_FINE_LOCATION,
                ACCESS_COARSE_LOCATION,
                RECORD_AUDIO,
                READ_PHONE_STATE,
                CALL_PHONE,
                READ_CALL_LOG,
                WRITE_CALL_LOG,
                ADD_VOICEMAIL,
                USE_SIP,
                PROCESS_OUTGOING_CALLS,
                BODY_SENSORS,
                SEND_SMS,
                RECEIVE_SMS,
                READ_SMS,
                RECEIVE_WAP_PUSH,
                RECEIVE_MMS,
                READ_EXTERNAL_STORAGE,
                WRITE_EXTERNAL_STORAGE
            }
        }

        public enum Callbacks
        {
            onGrantPermissions,
            onGrantPermissionsFail,
        }

        public enum NetworkState
        {
            NONE,
            WIFI,
            MOBILE_DATA
        }
    }
}

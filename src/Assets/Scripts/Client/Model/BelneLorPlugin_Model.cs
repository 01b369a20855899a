/*
 * Holds plain data carriers for the plugin: a local notification request, a serializable base
 * holding a result code, and share content set once through the constructor.
 */
using System;
using UnityEngine;

namespace BelneLor
{
    public sealed class LocalPushRequest
    {
        public string title;
        public string message;
        public int notificationId;
    }

    [Serializable]
    public class ResponseBase
    {
        public int responseCode;
    }

    [Serializable]
    public class ShareData
    {
        public string title;
        public string message;
        public string imagePath;

        public ShareData(string title, string message, string imagePath)
        {
            this.title = title;
            this.message = message;
            this.imagePath = imagePath;
        }
    }
}

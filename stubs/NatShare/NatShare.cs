// Stand-in for NatShare (NatShareU.NatShare): Share writes the image as a PNG, with its message in
// a .txt beside it, into the folder from the setting COLORSOCCER_SHARE_DIR (default Share).
using System;
using System.IO;
using UnityEngine;

namespace NatShareU
{
    public static class NatShare
    {
        /// <summary>
        /// Writes Share_N.png and Share_N.txt (the first free N) and prints where.
        /// </summary>
        public static bool Share(Texture2D image, string message)
        {
            string folder = Environment.GetEnvironmentVariable("COLORSOCCER_SHARE_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = "Share";
            Directory.CreateDirectory(folder);

            int number = 1;
            while (File.Exists(Path.Combine(folder, "Share_" + number.ToString("000") + ".png")))
                number++;

            string basePath = Path.Combine(folder, "Share_" + number.ToString("000"));
            File.WriteAllBytes(basePath + ".png", image.EncodeToPNG());
            File.WriteAllText(basePath + ".txt", message ?? string.Empty);

            Console.WriteLine("[NatShare] shared " + basePath + ".png with " + basePath + ".txt");
            return true;
        }
    }
}

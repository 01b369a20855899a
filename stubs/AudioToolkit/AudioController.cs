// Stand-in for ClockStone AudioToolkit (AudioController, AudioCategory, AudioItem): the controller
// component holds the categories and their items; nothing is heard: Play records an item as
// playing from now until its Length of simulated time has passed, or for ever when it loops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One sound of a category.
/// </summary>
[Serializable]
public class AudioItem
{
    public string Name;
    public bool Loop;
    public float Length;
}

/// <summary>
/// A named group of items sharing a volume and a mixer group.
/// </summary>
[Serializable]
public class AudioCategory
{
    public string Name;
    public float Volume = 1.0f;
    public AudioItem[] AudioItems = new AudioItem[0];
    public AudioMixerGroup audioMixerGroup;

    public AudioMixerGroup GetAudioMixerGroup()
    {
        return audioMixerGroup;
    }
}

/// <summary>
/// The sound controller; its static members work on the instance that woke last.
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioCategory[] AudioCategories = new AudioCategory[0];

    private static AudioController _instance;

    // item name -> simulated time its sound ends, in the order the items started
    private List<KeyValuePair<string, float>> _playing;

    private void Awake()
    {
        _instance = this;
        _playing = new List<KeyValuePair<string, float>>();
    }

    private void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }

    /// <summary>
    /// Starts the item: it plays from now for its Length, or until stopped when it loops.
    /// </summary>
    public static void Play(string audioID)
    {
        AudioItem item = _instance == null ? null : _instance.AudioCategories
            .SelectMany(category => category.AudioItems)
            .FirstOrDefault(found => found.Name == audioID);

        if (item == null)
        {
            Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
            return;
        }

        _instance._playing.RemoveAll(entry => entry.Key == audioID);
        _instance._playing.Add(new KeyValuePair<string, float>(audioID, item.Loop ? float.PositiveInfinity : Time.time + item.Length));
    }

    public static bool IsPlaying(string audioID)
    {
        return GetPlayingAudioIDs().Contains(audioID);
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        AudioCategory category = GetCategory(name);
        if (category != null)
            category.Volume = volume;
    }

    public static AudioCategory GetCategory(string name)
    {
        if (_instance == null)
            return null;

        return _instance.AudioCategories.FirstOrDefault(category => category.Name == name);
    }

    /// <summary>
    /// The items playing now, in the order they started (for the player's screen).
    /// </summary>
    public static string[] GetPlayingAudioIDs()
    {
        if (_instance == null)
            return new string[0];

        return _instance._playing.Where(entry => entry.Value > Time.time).Select(entry => entry.Key).ToArray();
    }
}

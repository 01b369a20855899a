// Stand-in for UnityEngine.Audio's mixer: snapshots found by name, the active one remembered; nothing is heard.
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly AudioMixerSnapshot[] _snapshots;

        /// <summary> The snapshot last transitioned to. </summary>
        public AudioMixerSnapshot ActiveSnapshot { get; internal set; }

        /// <summary> A mixer with snapshots of those names (made in the editor in Unity; by the player here). </summary>
        public AudioMixer(string name, params string[] snapshotNames)
        {
            this.name = name;
            _snapshots = snapshotNames.Select(n => new AudioMixerSnapshot(this, n)).ToArray();
        }

        public AudioMixerSnapshot FindSnapshot(string name) => _snapshots.FirstOrDefault(s => s.name == name);
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; }

        internal AudioMixerSnapshot(AudioMixer inMixer, string inName)
        {
            audioMixer = inMixer;
            name = inName;
        }

        /// <summary> Makes this the mixer's active snapshot (at once: the blend over the time is not heard here). </summary>
        public void TransitionTo(float timeToReach) => audioMixer.ActiveSnapshot = this;
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; }

        /// <summary>
        /// Unity has no public constructor for this class; groups are made in the editor.
        /// </summary>
        public AudioMixerGroup(AudioMixer audioMixer, string name)
        {
            this.audioMixer = audioMixer;
            this.name = name;
        }
    }
}

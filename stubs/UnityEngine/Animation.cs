// Stand-in for Unity's animation (AnimationClip and its events, Animator, legacy Animation) and
// ParticleSystem: they play over simulated time; clips send their events to the object's components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary> A call made when a clip's playing time passes `time`: the object's components get functionName(parameter). </summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public int intParameter;
        public float floatParameter;
    }

    public class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        /// <summary> The clip's length in seconds (read from its curves in Unity; given by whoever builds the clip here). </summary>
        public float length { get; set; }
        /// <summary> A looping clip starts again at its end; another one stops there. </summary>
        public bool isLooping { get; set; }

        public AnimationEvent[] events => _events.OrderBy(e => e.time).ToArray();

        public void AddEvent(AnimationEvent evt) => _events.Add(evt);

        /// <summary>
        /// Advances the playing time ioTime by inDelta, sending the events met on the way, each once: those
        /// in [old time, new time), and at the clip's end those at its end too; a looping clip goes on from 0.
        /// Returns false once a non-looping clip has ended, or when inStillPlaying says an event started something else.
        /// </summary>
        internal bool Advance(GameObject inTarget, ref float ioTime, float inDelta, Func<bool> inStillPlaying)
        {
            float from = ioTime;
            ioTime += inDelta;
            while (true)
            {
                bool atEnd = ioTime >= length;
                float to = atEnd ? length : ioTime;
                foreach (var evt in events.Where(e => e.time >= from && (e.time < to || atEnd && e.time <= to)))
                {
                    Send(inTarget, evt);
                    if (!inStillPlaying())
                        return false;
                }
                if (!atEnd)
                    return true;
                if (!isLooping || length <= 0)
                {
                    ioTime = length;
                    return false;
                }
                ioTime -= length;
                from = 0;
            }
        }

        /// <summary> As Unity, the parameter sent is the one the receiving method takes: a string, float, int (or enum) or the event itself. </summary>
        private static void Send(GameObject inTarget, AnimationEvent inEvent)
        {
            Type parameter = null;
            foreach (var component in inTarget._components)
            {
                for (var type = component.GetType(); parameter == null && type != typeof(Component); type = type.BaseType)
                    parameter = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == inEvent.functionName && m.GetParameters().Length == 1)
                        .Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
            }
            object argument = parameter == null ? null
                : parameter == typeof(string) ? inEvent.stringParameter
                : parameter == typeof(float) ? inEvent.floatParameter
                : parameter == typeof(int) ? inEvent.intParameter
                : parameter.IsEnum ? Enum.ToObject(parameter, inEvent.intParameter)
                : parameter == typeof(AnimationEvent) ? inEvent : null;
            inTarget.SendMessage(inEvent.functionName, argument);
        }
    }

    /// <summary> An animator controller: here, the clips its states play (a state is named after its clip). </summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    /// <summary> Plays the controller's clips by state name over simulated time; disabling it (or Rebind) resets it. </summary>
    public class Animator : Behaviour
    {
        private AnimationClip _clip;
        private float _time;
        private bool _playing;
        private int _plays;

        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1.0f;

        /// <summary> Goes to the state; as Unity's Play, it does not restart the state the animator is already in. </summary>
        public void Play(string stateName)
        {
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == stateName);
            if (clip == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            if (clip == _clip)
                return;
            _clip = clip;
            _time = 0.0f;
            _playing = true;
            _plays++;
        }

        /// <summary> Resets the animator: no state is playing. </summary>
        public void Rebind()
        {
            _clip = null;
            _playing = false;
            _plays++;
        }

        private void OnDisable() => Rebind();

        private void Update()
        {
            int play = _plays;
            if (_playing && !_clip.Advance(gameObject, ref _time, Time.deltaTime * speed, () => _plays == play) && _plays == play)
                _playing = false;
        }
    }

    /// <summary> The playing settings of one clip of a legacy Animation. </summary>
    [Serializable]
    public class AnimationState
    {
        internal AnimationClip _clip;

        public string name;
        public float speed = 1.0f;
        public float length => _clip.length;
    }

    /// <summary> Unity's legacy Animation: clips by name, the default one in `clip`; plays one at a time. </summary>
    public class Animation : Behaviour
    {
        private List<AnimationState> _states = new List<AnimationState>();
        private AnimationState _playing;
        private float _time;
        private int _plays;

        public AnimationClip clip;

        public AnimationClip GetClip(string name) => this[name]?._clip;

        /// <summary> The state of the clip of that name (the default clip has one too). </summary>
        public AnimationState this[string name]
        {
            get
            {
                var state = _states.FirstOrDefault(s => s.name == name);
                if (state == null && clip != null && clip.name == name)
                    _states.Add(state = new AnimationState { _clip = clip, name = name });
                return state;
            }
        }

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string animation)
        {
            _playing = this[animation];
            _time = 0.0f;
            _plays++;
            return _playing != null;
        }

        private void Update()
        {
            int play = _plays;
            if (_playing != null && !_playing._clip.Advance(gameObject, ref _time, Time.deltaTime * _playing.speed, () => _plays == play) && _plays == play)
                _playing = null;
        }
    }

    /// <summary> A particle system: no particles are made; it plays for main.duration of simulated time at its simulationSpeed. </summary>
    public class ParticleSystem : Component
    {
        private float _duration = 5.0f, _simulationSpeed = 1.0f, _startSizeMultiplier = 1.0f, _startSpeedMultiplier = 1.0f;
        private float _time;

        public bool isPlaying { get; private set; }

        /// <summary> The main module: its settings write through to the system. </summary>
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem inSystem) { _system = inSystem; }

            public float duration { get => _system._duration; set => _system._duration = value; }
            public float simulationSpeed { get => _system._simulationSpeed; set => _system._simulationSpeed = value; }
            public float startSizeMultiplier { get => _system._startSizeMultiplier; set => _system._startSizeMultiplier = value; }
            public float startSpeedMultiplier { get => _system._startSpeedMultiplier; set => _system._startSpeedMultiplier = value; }
        }

        /// <summary> Starts playing from the beginning (with the child systems too). </summary>
        public void Play(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
            {
                system.isPlaying = true;
                system._time = 0.0f;
            }
        }

        public void Stop(bool withChildren = true)
        {
            foreach (var system in Systems(withChildren))
                system.isPlaying = false;
        }

        /// <summary> Removes the live particles: there are none here. </summary>
        public void Clear(bool withChildren = true) { }

        private IEnumerable<ParticleSystem> Systems(bool inWithChildren) => inWithChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        private void Update()
        {
            if (!isPlaying)
                return;
            _time += Time.deltaTime * _simulationSpeed;
            if (_time >= _duration)
                isPlaying = false;
        }
    }
}

// Stand-in for the engine's own components the game drives: Animator (keeps the state it was
// told to play, and calls its default clip's events on time), AudioSource (records play and
// stop; there is no sound here), renderers, and the text-mesh types the UI extension files name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>The state last played; no animation runs here.</summary>
        public string State { get; private set; } = "";

        public void Play(string stateName) { State = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { State = stateName; }

        /// <summary>The events of the default state's clip, in time order, as the scene's
        /// animation asset holds them.</summary>
        public List<AnimationEvent> Events = new List<AnimationEvent>();
        private float _stateStart;
        private int _fired;

        // The default state starts when the object becomes active.
        private void OnEnable()
        {
            _stateStart = Time.time;
            _fired = 0;
        }

        /// <summary>Each event that is due calls its method by name on this object's behaviours.</summary>
        private void Update()
        {
            while (_fired < Events.Count && gameObject.activeInHierarchy && Time.time - _stateStart + 0.0001f >= Events[_fired].time)
            {
                string method = Events[_fired++].functionName;
                foreach (Component c in gameObject.Components.ToArray())
                    if (c is MonoBehaviour m) Engine.Send(m, method);
            }
        }
    }

    [Serializable]
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private float _volume = 1f;

        public bool isPlaying { get; private set; }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
        /// <summary>How many times Play was called, so a run can tell which sounds were heard.</summary>
        public int PlayCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            PlayCount++;
        }

        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
    }

    public struct UIVertex
    {
    }
}

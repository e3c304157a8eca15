// Stand-in for the engine's own components the game drives: Animator (keeps the state it was
// told to play), AudioSource (records play and stop; there is no sound here), renderers, and the
// text-mesh types the UI extension files name.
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

/*
 * Serializable entry edited in the Unity inspector that pairs a key with a score padding clamped
 * to 0 to 0.5 and multi-line text holding image rows.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

namespace DigitalRubyShared
{
    [Serializable]
    public struct ImageGestureRecognizerComponentScriptImageEntry
    {
        [Tooltip("Key")]
        public string Key;

        [Tooltip("Score padding, makes it easier to match"), Range(0.0f, 0.5f)]
        public float ScorePadding;

        [Tooltip("Comma separated list of hex format ulong for each row, separated by newlines."), TextArea(1, 8)]
        public string Images;
    }
}

// Replacement for the classes of the Fingers touch-gesture library that src/ uses and does not hold,
// written from their callers: they recognise swipes from the touches that FingersScript hands them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DigitalRubyShared
{
    public struct GestureTouch
    {
        public int Id;
        public float X;
        public float Y;
        public TouchPhase TouchPhase;
    }

    public class GestureRecognizer
    {
        private GestureRecognizerState state = GestureRecognizerState.Possible;

        public event GestureRecognizerStateUpdatedDelegate StateUpdated;

        public int MinimumNumberOfTouchesToTrack = 1;
        public int MaximumNumberOfTouchesToTrack = 1;

        /// <summary>
        /// Kept only: there is no renderer here to hit-test it.
        /// </summary>
        public object PlatformSpecificView;

        public GestureRecognizerState State
        {
            get { return state; }
            protected set
            {
                if (state != value)
                {
                    state = value;
                    StateUpdated?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Takes the touches of one frame.
        /// </summary>
        public virtual void ProcessTouches(List<GestureTouch> touches)
        {
        }
    }

    public class SwipeGestureRecognizer : GestureRecognizer
    {
        private readonly Dictionary<int, GestureTouch> starts = new Dictionary<int, GestureTouch>();
        private SwipeGestureRecognizerDirection? lastDirection;
        private bool done;

        /// <summary>
        /// How many times the main axis must exceed the other; 0: the larger axis wins.
        /// </summary>
        public float DirectionThreshold = 1.5f;

        /// <summary>
        /// In screen pixels.
        /// </summary>
        public float MinimumDistance = 50f;

        public SwipeGestureRecognizerEndMode EndMode;

        public SwipeGestureRecognizerDirection EndDirection { get; private set; }

        public override void ProcessTouches(List<GestureTouch> touches)
        {
            foreach (GestureTouch touch in touches.Where(t => t.TouchPhase == TouchPhase.Began || !starts.ContainsKey(t.Id)))
            {
                starts[touch.Id] = touch;
            }
            if (touches.Count > MaximumNumberOfTouchesToTrack)
            {
                State = GestureRecognizerState.Failed;
                done = true;
            }
            else if (!done && touches.Count >= MinimumNumberOfTouchesToTrack)
            {
                Evaluate(touches);
            }
            if (touches.All(t => t.TouchPhase == TouchPhase.Ended))
            {
                starts.Clear();
                lastDirection = null;
                done = false;
                State = GestureRecognizerState.Possible;
            }
        }

        private void Evaluate(List<GestureTouch> touches)
        {
            float dx = touches.Average(t => t.X - starts[t.Id].X);
            float dy = touches.Average(t => t.Y - starts[t.Id].Y);
            float ax = Math.Abs(dx), ay = Math.Abs(dy);
            SwipeGestureRecognizerDirection direction;
            if (Math.Max(ax, ay) < MinimumDistance)
            {
                return;
            }
            else if (ax > ay && ax >= ay * DirectionThreshold)
            {
                direction = dx < 0 ? SwipeGestureRecognizerDirection.Left : SwipeGestureRecognizerDirection.Right;
            }
            else if (ay > ax && ay >= ax * DirectionThreshold)
            {
                direction = dy < 0 ? SwipeGestureRecognizerDirection.Down : SwipeGestureRecognizerDirection.Up;
            }
            else
            {
                return;
            }

            if (EndMode == SwipeGestureRecognizerEndMode.EndWhenTouchEnds && touches.Any(t => t.TouchPhase != TouchPhase.Ended))
            {
                return;
            }
            if (lastDirection != null && lastDirection != direction)
            {
                // A continuous swipe that turns fails until its touches end.
                State = GestureRecognizerState.Failed;
                done = true;
                return;
            }
            EndDirection = direction;
            State = GestureRecognizerState.Ended;
            State = GestureRecognizerState.Possible;
            if (EndMode == SwipeGestureRecognizerEndMode.EndContinusously)
            {
                // The next end needs the minimum distance again, in the same direction.
                lastDirection = direction;
                foreach (GestureTouch touch in touches)
                {
                    starts[touch.Id] = touch;
                }
            }
            else
            {
                done = true;
            }
        }
    }

    public class FingersScript : MonoBehaviour
    {
        private readonly List<GestureRecognizer> gestures = new List<GestureRecognizer>();

        public static FingersScript Instance
        {
            get { return FindObjectOfType<FingersScript>() ?? new GameObject("FingersScript").AddComponent<FingersScript>(); }
        }

        public void AddGesture(GestureRecognizer gesture)
        {
            gestures.Add(gesture);
        }

        public void Update()
        {
            List<GestureTouch> touches = Input.touches.Select(t => new GestureTouch
            {
                Id = t.fingerId,
                X = t.position.x,
                Y = t.position.y,
                TouchPhase = (TouchPhase)Enum.Parse(typeof(TouchPhase), t.phase.ToString())
            }).ToList();
            foreach (GestureRecognizer gesture in gestures)
            {
                gesture.ProcessTouches(touches);
            }
        }
    }
}

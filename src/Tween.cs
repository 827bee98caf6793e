using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs tweens of four value types. Each frame, every tween writes its value through its setter
/// until its duration is reached.
/// </summary>
public class Tween
{
    /// <summary>
    /// Easing ids for tween(); any other value falls back to linear.
    /// </summary>
    public const byte TWEEN_LINEAR = 0;
    public const byte TWEEN_SQUARE = 1;
    public const byte TWEEN_SIGMOID = 2;
    public const byte TWEEN_PARABOLA = 3;
    public const byte TWEEN_GAUSSIAN = 4;
    public const byte TWEEN_STEP = 5;

    /// <summary>
    /// Single shared instance; the constructor is private, so every running tween lives in these
    /// four lists.
    /// </summary>
    private static readonly Tween _instance = new Tween();
    private Tween()
    {
        v2Tweens = new List<v2Tween>();
        cTweens = new List<cTween>();
        fTweens = new List<fTween>();
        iTweens = new List<iTween>();
    }

    public static Tween Instance
    {
        get { return _instance; }
    }

    // Returns square
    public static float square(float percent)
    {
        return percent * percent;
    }

    // Returns sigmoid
    public static float sigmoid(float percent)
    {
        // Dividing by tanh(2.5) makes the curve hit exactly 0 at percent 0 and 1 at percent 1,
        // with 0.5 at the midpoint.
        return 0.5f + 0.5f * (float)Math.Tanh(percent * 5.0 - 2.5) / (float)Math.Tanh(2.5);
    }

    // Returns parabola
    public static float parabola(float percent)
    {
        // Rises from 0 to 1 at the halfway point and falls back to 0, so a tween with this curve
        // ends where it started. For example, 0.25 gives 0.75.
        return (float)-Math.Pow((percent * 2.0) - 1.0, 2.0) + 1;
    }

    // Returns gaussian
    public static float gaussian(float percent)
    {
        // exp(-5) is subtracted so that percent 0 and 1 both land at about 0. The peak at 0.5 is
        // therefore about 0.9933, not 1.
        return (float)Math.Pow(Math.E, -Math.Pow(percent - 0.5, 2.0) / 0.05f) - 0.00673795f;
    }

    // Returns percent based on percent given and wave type given
    public static float tween(float percent, byte type)
    {
        // Tweening 1 => square
        if (type == TWEEN_SQUARE)
        {
            return square(percent);
        }
        // Tweening 2 => sigmoid
        else if (type == TWEEN_SIGMOID)
        {
            return sigmoid(percent);
        }
        else if (type == TWEEN_PARABOLA)
        {
            return parabola(percent);
        }
        else if (type == TWEEN_GAUSSIAN)
        {
            return gaussian(percent);
        }
        // Tweening 5 => step, the hard form of the sigmoid: all at once halfway
        else if (type == TWEEN_STEP)
        {
            // Exactly 0.5 already counts as the second half and yields 1.
            return percent < 0.5f ? 0 : 1;
        }

        // Tweening 0 => linear
        return percent;
    }

    /// <summary>
    /// Must be called once per frame by the owner. Count is re-read on every pass, so a tween added
    /// to a list not yet finished this frame is also advanced this frame.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < v2Tweens.Count; ++i)
        {
            if (v2Tweens[i].Update() == true)
            {
                // The completion callback runs before removal and is invoked without a null check,
                // so tr must not be null.
                v2Tweens[i].OnReturn();
                // Decrementing i keeps the element that shifts into this slot from being skipped.
                v2Tweens.RemoveAt(i--); 
            }
        }
        for (int i = 0; i < cTweens.Count; ++i)
        {
            if (cTweens[i].Update() == true)
            {
                cTweens[i].OnReturn();
                cTweens.RemoveAt(i--);
            }
        }
        for (int i = 0; i < fTweens.Count; ++i)
        {
            if (fTweens[i].Update() == true)
            {
                fTweens[i].OnReturn();
                fTweens.RemoveAt(i--);
            }
        }
        for (int i = 0; i < iTweens.Count; ++i)
        {
            if (iTweens[i].Update() == true)
            {
                iTweens[i].OnReturn();
                iTweens.RemoveAt(i--);
            }
        }
    }

    // Setter delegates; the user says how the tweened value is applied
    #region Setter Delegates
    // The setter for a single Color32
    public delegate void tweenCSetter(Color32 c);

    // The setter for a single float
    public delegate void tweenFSetter(float f);

    // The setter for a single int
    public delegate void tweenISetter(int i);

    // Function to call upon completion; in case user wants to know when the tween is finished
    public delegate void tweenReturn(byte value);

    // The setter for a single Vector2
    public delegate void tweenV2Setter(Vector2 v2);
    #endregion
    // Create a 2d target tween
    #region v2Tween
    // Target class for the Vector2 tween
    public class v2Tween
    {
        private Vector2 start, end;
        private tweenV2Setter setter;
        private float totalTime, elapsedTime;
        private byte tweenFunction, returnValue;
        private tweenReturn returnFunction;

        public v2Tween(Vector2 st, Vector2 e, tweenV2Setter s, float time, byte tf, tweenReturn tr, byte rv)
        {
            start = st;
            end = e;
            setter = s;
            totalTime = time;
            elapsedTime = 0;
            tweenFunction = tf;
            returnFunction = tr;
            returnValue = rv;
        }

        public bool Update()
        {
            elapsedTime += Time.deltaTime;

            // Clamp elapsed time
            if (elapsedTime > totalTime)
            {
                // Clamping makes the final frame sample percent exactly 1, so the setter receives
                // the curve's end value.
                elapsedTime = totalTime;
            }

            // Tween the value
            var percent = elapsedTime / totalTime;
            percent = tween(percent, tweenFunction);

            // Apply the value
            var v2 = Vector2.Lerp(start, end, percent);
            setter(v2);

            // Done once the elapsed time reaches the total time
            return elapsedTime >= totalTime;
        }

        public void OnReturn()
        {
            returnFunction(returnValue);
        }
    };
    // Contains the active tweens
    private List<v2Tween> v2Tweens;

    // Start the tween
    public v2Tween StartV2Tween(Vector2 start, Vector2 end, tweenV2Setter setter, float time, byte tweenFunction, tweenReturn tr, byte returnValue)
    {
        // A zero duration would divide by zero in Update, so nothing starts, null is returned and
        // the callback never fires. A negative duration finishes on its first Update at percent 1.
        if (time == 0)
        {
            return null;
        }
        var tween = new v2Tween(start, end, setter, time, tweenFunction, tr, returnValue);
        v2Tweens.Add(tween);
        return tween;
    }

    // Stop the tween
    public bool StopV2Tween(v2Tween v2t)
    {
        // Removes the tween without calling its completion callback. Returns false if it has
        // already finished and been removed.
        return v2Tweens.Remove(v2t);
    }
    #endregion
    // Create a color tween
    #region cTween
    // Target class for the Color32 tween
    public class cTween
    {
        private Color32 start, end;
        private tweenCSetter setter;
        private float totalTime, elapsedTime;
        private byte tweenFunction, returnValue;
        private tweenReturn returnFunction;

        /// <summary>
        /// Both times stay zero, so Done reports true straight away.
        /// </summary>
        public cTween()
        {
            totalTime = elapsedTime = 0.0f;
        }

        public cTween(Color32 st, Color32 e, tweenCSetter s, float time, byte tf, tweenReturn tr, byte rv)
        {
            start = st;
            end = e;
            setter = s;
            totalTime = time;
            elapsedTime = 0;
            tweenFunction = tf;
            returnFunction = tr;
            returnValue = rv;
        }

        /// <summary>
        /// True after the final Update; the manager removes the tween in that same frame.
        /// </summary>
        public bool Done
        {
            get { return elapsedTime >= totalTime; }
        }

        public bool Update()
        {
            // Cap the time step when the frame rate drops
            if (Time.deltaTime > 0.066666666666666666666666666666666f)
            {
                // At most 1/15 s is added per frame. A 0.2 s frame adds only about 0.067 s, so
                // below 15 fps the tween runs slower than real time.
                elapsedTime += 0.066666666666666666666666666666666f;
            }
            else
            {
                elapsedTime += Time.deltaTime;
            }
            // Clamp elapsed time
            if (elapsedTime > totalTime)
            {
                elapsedTime = totalTime;
            }

            // Tween the value
            var percent = elapsedTime / totalTime;
            percent = tween(percent, tweenFunction);

            // Apply the value
            var c = Color32.Lerp(start, end, percent);
            setter(c);

            // Done once the elapsed time reaches the total time
            return elapsedTime >= totalTime;
        }

        public void OnReturn()
        {
            returnFunction(returnValue);
        }
    };
    // Contains the active tweens
    private List<cTween> cTweens;

    // Start the tween
    public cTween StartCTween(Color32 start, Color32 end, tweenCSetter setter, float time, byte tweenFunction, tweenReturn tr, byte returnValue)
    {
        if (time == 0)
        {
            return null;
        }
        var tween = new cTween(start, end, setter, time, tweenFunction, tr, returnValue);
        cTweens.Add(tween);
        return tween;
    }

    // Stop the tween
    public bool StopCTween(cTween ct)
    {
        return cTweens.Remove(ct);
    }
    #endregion
    // Create a float tween
    #region fTween
    // Target class for the float tween
    public class fTween
    {
        private float start, end;
        private tweenFSetter setter;
        private float totalTime, elapsedTime;
        private byte tweenFunction, returnValue;
        private tweenReturn returnFunction;

        public fTween()
        {
            totalTime = elapsedTime = 0.0f;
        }

        public fTween(float st, float e, tweenFSetter s, float time, byte tf, tweenReturn tr, byte rv)
        {
            start = st;
            end = e;
            setter = s;
            totalTime = time;
            elapsedTime = 0;
            tweenFunction = tf;
            returnFunction = tr;
            returnValue = rv;
        }

        public float End
        {
            get { return end; }
        }

        public bool Done
        {
            get { return elapsedTime >= totalTime; }
        }

        public bool Update()
        {
            // Cap the time step when the frame rate drops
            if (Time.deltaTime > 0.06666666666666666666666666666666666666666f)
            {
                // Same 1/15 s cap as cTween; v2Tween and iTween use the raw frame time.
                elapsedTime += (0.06666666666666666666666666666666666666666f);
            }
            else
            {
                elapsedTime += Time.deltaTime;
            }
            // Clamp elapsed time
            if (elapsedTime > totalTime)
            {
                elapsedTime = totalTime;
            }

            // Tween the value
            var percent = elapsedTime / totalTime;
            percent = tween(percent, tweenFunction);

            // Apply the value
            var f = start * (1 - percent) + end * percent;
            setter(f);

            // Done once the elapsed time reaches the total time
            return elapsedTime >= totalTime;
        }

        public void OnReturn()
        {
            returnFunction(returnValue);
        }
    };
    // Contains the active tweens
    private List<fTween> fTweens;

    // Start the tween
    public fTween StartFTween(float start, float end, tweenFSetter setter, float time, byte tweenFunction, tweenReturn tr, byte returnValue)
    {
        // Equal start and end values are also rejected here, unlike the other tween types, with
        // the same null result.
        if (time == 0 || start == end)
        {
            return null;
        }
        var tween = new fTween(start, end, setter, time, tweenFunction, tr, returnValue);
        fTweens.Add(tween);
        return tween;
    }

    // Stop the tween
    public bool StopFTween(fTween ft)
    {
        return fTweens.Remove(ft);
    }
    #endregion
    // Create an int tween
    #region iTween
    // Target class for the int tween
    public class iTween
    {
        private int start, end;
        private tweenISetter setter;
        private float totalTime, elapsedTime;
        private byte tweenFunction, returnValue;
        private tweenReturn returnFunction;

        public iTween(int st, int e, tweenISetter s, float time, byte tf, tweenReturn tr, byte rv)
        {
            start = st;
            end = e;
            setter = s;
            totalTime = time;
            elapsedTime = 0;
            tweenFunction = tf;
            returnFunction = tr;
            returnValue = rv;
        }

        public int End
        {
            get { return end; }
        }

        public bool Done
        {
            get { return elapsedTime >= totalTime; }
        }

        public bool Update()
        {
            elapsedTime += Time.deltaTime;
            // Clamp elapsed time
            if (elapsedTime > totalTime)
            {
                elapsedTime = totalTime;
            }

            // Tween the value
            var percent = elapsedTime / totalTime;
            percent = tween(percent, tweenFunction);

            // Apply the value
            var f = start * (1 - percent) + end * percent;
            // Math.Round on a double rounds halves to the nearest even number, so 2.5 becomes 2
            // and 3.5 becomes 4.
            setter((int)(Math.Round(f)));

            // Done once the elapsed time reaches the total time
            return elapsedTime >= totalTime;
        }

        public void OnReturn()
        {
            returnFunction(returnValue);
        }
    };
    // Contains the active tweens
    private List<iTween> iTweens;

    // Start the tween
    public iTween StartITween(int start, int end, tweenISetter setter, float time, byte tweenFunction, tweenReturn tr, byte returnValue)
    {
        if (time == 0)
        {
            return null;
        }
        var tween = new iTween(start, end, setter, time, tweenFunction, tr, returnValue);
        iTweens.Add(tween);
        return tween;
    }

    // Stop the tween
    public bool StopITween(iTween it)
    {
        return iTweens.Remove(it);
    }
    #endregion
}

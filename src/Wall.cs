/*
 * Keeps a wall as a 2D segment from Begin to End and fits its transform to it: OnReposition
 * centres, scales and aims the object at End, and the scale depends on the wall type. SetPosition
 * stores the segment as the resting pose used by sliding, so it must run before sliding starts.
 * When Slides is set, each frame steps through SlideSequence and eases between the current and
 * next open or closed shapes with Tween.sigmoid. MoveTo records the previous endpoints for motion
 * checks, and setting v breaks the wall, which freezes its transform.
 */
using UnityEngine;
using System;

using Random = UnityEngine.Random;

public class Wall : MonoBehaviour
{
    public const byte WT_STANDARD = 0;
    public const byte WT_CHEATER = 1;
    public const byte WT_BULLETS_ONLY = 2;
    public const byte WT_HERO_ONLY = 3;
    public const byte WT_FIXED_REFLECTION = 4;
    public const byte WT_PORTAL = 5;

    public const byte ST_CLOSED = 0;
    public const byte ST_OPEN_BEGIN = 1;
    public const byte ST_OPEN_END = 2;

    public GameObject Partner;
    public bool Visible = true;
    public bool Interior;
    public float SlideOffset;
    public float SlideSpeed = 1;
    public float SlideTimer;
    public byte[] SlideSequence;
    public bool Slides;

    private int SlideIndex;
    private byte _type;
    private float _thickness = 1;
    private Vector2 _begin;
    private Vector2 _end;
    private Vector2 _previousBegin;
    private Vector2 _previousEnd;
    private Vector2 _saveBegin;
    private Vector2 _saveEnd;
    private bool _moved;
    private Vector2 _v = Vector2.zero;
    private Vector2 _vRotation = Vector2.zero;
    public GameObject Left;
    public GameObject Right;
    public bool Broken;
    private float breakCountdown;

    /// <summary>
    /// Starts the slide at the first entry with the timer at SlideOffset, so walls can run out of
    /// phase, and applies that pose at once.
    /// </summary>
    public void OnStartLevel()
    {
        SlideIndex = 0;
        SlideTimer = SlideOffset;
        SetSlide();
    }

    private void Update()
    {
        UpdateSlide();
        SetSlide();
    }

    private void UpdateSlide()
    {
        if (!Slides)
            return;

        // Whole SlideSpeed periods move the index forward. For example, with SlideSpeed 1, a timer
        // of 0.4 and a frame of 2.3 seconds, the timer reaches 2.7, the index gains 2 and 0.7 is
        // left before the modulo wraps it.
        SlideTimer += Time.deltaTime;
        while (SlideTimer > SlideSpeed)
        {
            ++SlideIndex;
            SlideTimer -= SlideSpeed;
        }
        SlideIndex %= SlideSequence.Length;
    }

    private void SetSlide()
    {
        if(!Slides)
            return;

        // s and e are the segment for the current entry, and sNext and eNext are the segment for
        // the next one. ST_OPEN_END collapses Begin onto the saved End, and ST_OPEN_BEGIN
        // collapses End onto the saved Begin. Any other value keeps the full segment.
        var s = _saveBegin;
        var sNext = _saveBegin;
        var e = _saveEnd;
        var eNext = _saveEnd;

        if (SlideSequence[SlideIndex] == ST_OPEN_END)
        {
            s = _saveEnd;
        }
        else if (SlideSequence[SlideIndex] == ST_OPEN_BEGIN)
        {
            e = _saveBegin;
        }

        var nextIndex = (SlideIndex+1) % SlideSequence.Length;
        if (SlideSequence[nextIndex] == ST_OPEN_END)
        {
            sNext = _saveEnd;
        }
        else if (SlideSequence[nextIndex] == ST_OPEN_BEGIN)
        {
            eNext = _saveBegin;
        }

        // The sigmoid maps 0 to 0, 0.5 to 0.5 and 1 to 1, so the wall eases in and out of each
        // change. The move flag is cleared afterwards, so sliding is not reported as a move.
        var percent = SlideTimer / SlideSpeed;
        percent = Tween.sigmoid(percent);
        _begin = Vector2.Lerp(s, sNext, percent);
        _end = Vector2.Lerp(e, eNext, percent);
        OnReposition();
        _moved = false;

    }

    public byte Type
    {
        get { return _type; }
        // Two types rebuild the mesh. Fixed reflection gets a quad with a triangle out to
        // (-1,0,0), and portal gets two triangles meeting at the centre vertex. Repositioning
        // follows because the scale depends on the type.
        set {
            _type = value;
            if (_type == WT_FIXED_REFLECTION)
            {
                var meshf = (MeshFilter)GetComponent(typeof(MeshFilter));
                meshf.mesh.Clear();
                var verts = new Vector3[5];
                verts[0] = new Vector3(-0.25f, 0, -0.5f);
                verts[1] = new Vector3(-0.25f, 0, 0.5f);
                verts[2] = new Vector3(0.5f, 0, -0.5f);
                verts[3] = new Vector3(0.5f, 0, 0.5f);
                verts[4] = new Vector3(-1.0f, 0, 0);
                meshf.mesh.vertices = verts;
                meshf.mesh.triangles = new int[] {
                    0, 2, 1,
                    1, 2, 3,
                    0, 1, 4,
                };
                meshf.mesh.RecalculateBounds();
                meshf.mesh.Optimize();
            }
            if (_type == WT_PORTAL)
            {
                var meshf = (MeshFilter)GetComponent(typeof(MeshFilter));
                meshf.mesh.Clear();
                var verts = new Vector3[5];
                verts[0] = new Vector3(-1.0f, 0, -0.5f);
                verts[1] = new Vector3(-1.0f, 0, 0.5f);
                verts[2] = new Vector3(1.0f, 0, -0.5f);
                verts[3] = new Vector3(1.0f, 0, 0.5f);
                verts[4] = new Vector3(0.0f, 0, 0);
                meshf.mesh.vertices = verts;
                meshf.mesh.triangles = new int[] {
                    1, 4, 3,
                    4, 0, 2,
                };
            }
            OnReposition();
        }
    }
    public Vector2 Normal
    {
        get
        {
            // Depends on the order of Begin and End, so the swap in MoveTo changes its result.
            Vector2 v = BRIVETOMath.Flip90(End - Begin);
            v.Normalize();
            return v;
        }
    }
    public float Thickness {
        get {return _thickness;}
        set { _thickness = value; OnReposition();}
    }

    /// <summary>
    /// Previous equals current here, so no motion is recorded.
    /// </summary>
    public void SetPosition(Vector2 Begin, Vector2 End)
    {
        _saveBegin = Begin;
        _saveEnd = End;
        _previousBegin = Begin;
        _begin = Begin;
        _previousEnd = End;
        _end = End;
        OnReposition();
        _moved = false;
    }

    public void MoveTo(Vector2 Begin, Vector2 End)
    {
        _previousBegin = _begin;
        _begin = Begin;
        _previousEnd = _end;
        _end = End;
        // The wall counts as moved only if an endpoint changed and the old segment had length.
        if ((_begin != _previousBegin || _end != _previousEnd) && _previousEnd != _previousBegin)
        {
            _moved = true;
            // If the paths from the old endpoints to the new ones cross, Begin and End are
            // swapped.
            if (BRIVETOMath.SegmentsIntersect(_begin, _previousBegin, _end, _previousEnd))
            {
                Vector2 t = _begin;
                _begin = _end;
                _end = t;
            }
        }
        OnReposition();
    }
    public Vector2 Begin { get { return _begin; } }
    public Vector2 End { get { return _end; } }
    public Vector2 PreviousBegin { get { return _previousBegin; } }
    public Vector2 PreviousEnd { get { return _previousEnd; } }

    public Vector2 v
    {
        get { return _v; }
        // The assigned value is ignored. The wall gets a random spin of up to ±40 on each axis and
        // a speed of 5 away from the origin, with ±2 of jitter.
        set { _vRotation = new Vector2(Random.Range(-40.0f, 40.0f), Random.Range(-40.0f, 40.0f));
        _v = (Vector2)transform.position.normalized * 5 + new Vector2(Random.Range(-2.0f, 2.0f), Random.Range(-2.0f, 2.0f));
        Broken = true; breakCountdown = 0.05f; }
    }
    public Vector3 vRotation { get { return _vRotation; } }
    public bool Moved { get { return _moved; } }

    private void OnReposition()
    {
        if (!Broken)
        {
            // For Begin (0,0), End (4,0) and thickness 1 on a standard wall, the position is
            // (2,0,0.05) and the scale is (1, 0.01, 4.5). Cheater doubles the width, hero-only
            // halves it, and bullets-only halves the length term.
            var middle = (_begin + _end) / 2;
            transform.position = (Vector3)middle + new Vector3(0, 0, 0.05f);
            if (Type == WT_CHEATER)
            {
                transform.localScale = new Vector3(_thickness * 2, 0.01f, (_end - _begin).magnitude + _thickness / 2);
            }
            else if (Type == WT_BULLETS_ONLY)
            {
                transform.localScale = new Vector3(_thickness, 0.01f, ((_end - _begin).magnitude / 2) + _thickness / 2);
            }
            else if (Type == WT_HERO_ONLY)
            {
                transform.localScale = new Vector3(_thickness / 2, 0.01f, (_end - _begin).magnitude + _thickness / 2);
            }
            else
            {
                transform.localScale = new Vector3(_thickness, 0.01f, (_end - _begin).magnitude + _thickness / 2);
            }
            // Using z as the up vector turns the local z axis along the segment, which is the axis
            // the length was put into.
            transform.LookAt((Vector3)_end + new Vector3(0,0,0.05f), new Vector3(0, 0, 1));
        }
    }


    /// <summary>
    /// Lets the code that handles a move reset the flag after reading Moved.
    /// </summary>
    public void ClearMove()
    {
        _moved = false;
    }
}

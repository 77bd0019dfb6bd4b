/*
 * Fades a full-screen overlay's alpha between 0 and 1 over time. The overlay is drawn either as a
 * quad in front of the camera with a splash GUITexture, or through OnGUI. A FadeIn, FadeOut,
 * FadeInOut or Fade call sets the direction, duration and easing, resets alphaValue and stamps
 * cTime. Update then recomputes alphaValue every frame through FadeEasing, pushes it out via
 * SetColor, and once the time is up clears cTime and raises the completion events. The screen
 * collider is switched on only while a fade is running.
 */
using System;
using System.Collections;
using UnityEngine;

public class FadeScreen : MonoBehaviour
{
    #region Enums
    public enum Easing
    {
        Back,
        Bounce,
        Cubic,
        Linear,
        Quad,
        Quart,
        Quint,
        Sine,
        Strong
    }

    public enum Type
    {
        In,
        Out,
        InOut
    }
    #endregion

    /// <summary>
    /// Set in Awake, so with several instances the one that woke last is the one returned.
    /// </summary>
    public static FadeScreen Instance;
    public bool playOnAwake = true;
    public Easing easing;
    public Type type;
    public float duration;
    /// <summary>
    /// When true, OnGUI draws the overlay and SetPosition and SetColor return at once. When false,
    /// the renderer and splash carry the fade.
    /// </summary>
    public bool usingOnGUI;
    public Camera targetCamera;
    public Texture2D splashScreen;
    public Texture2D blackPixel;
    public Color color = Color.black;
    public GUITexture splash;
    public Collider colliderScreen;
    bool isActive = true;
    bool isFading = false;
    /// <summary>
    /// Starts at -1 before any fade. During a fade it moves between startValue and endValue, and
    /// the renderer, splash and OnGUI all read it.
    /// </summary>
    float alphaValue = -1.0f;
    float startValue = -1.0f;
    float endValue = -1.0f;
    /// <summary>
    /// Time.time at which the current fade began, or -1 when idle; Update does nothing while it is
    /// -1.
    /// </summary>
    float cTime = -1.0f;
    /// <summary>
    /// For InOut fades, the start time of the current half. It is moved forward when the direction
    /// swaps.
    /// </summary>
    float shiftTime = -1.0f;
    /// <summary>
    /// True only during the first half of an InOut fade, so that the midpoint swap happens once.
    /// </summary>
    bool canShift = false;
    bool blackScreen = false;

    /// <summary>
    /// Passed only to FadeCompleteWithTarget. The GameObject overloads set it, and nothing clears
    /// it afterwards.
    /// </summary>
    GameObject target;

    #region Eventos
    /// <summary>
    /// The three completion events are raised from Update, in declaration order, once a fade's time
    /// runs out.
    /// </summary>
    public delegate void fadeComplete();
    public event fadeComplete FadeComplete;

    public delegate void fadeCompleteWithType(Type type);
    public event fadeCompleteWithType FadeCompleteWithType;

    public delegate void fadeCompleteWithTarget(GameObject target);
    public event fadeCompleteWithTarget FadeCompleteWithTarget;
    #endregion



    #region Metodos
    #region Properties
    public bool IsFading
    {
        get
        {
            return isFading;
        }
        set
        {
            isFading = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return this.isActive;
        }
        set
        {
            this.isActive = value;
            // Deactivating the object also stops Update and OnGUI until it is activated again.
            this.gameObject.SetActive(value);
        }
    }

    public float Opacity
    {
        get
        {
            return alphaValue;
        }
    }

    public bool BlackScreen
    {
        get
        {
            return blackScreen;
        }
        set
        {
            blackScreen = value;
            // Convert.ToInt32 turns true into 1 and false into 0, so the overlay snaps straight to
            // fully opaque or fully clear with no fade, and the collider follows the same flag.
            alphaValue = Convert.ToInt32(value);
            SetColor();
            this.colliderScreen.enabled = value;
        }
    }
    #endregion

    #region Fade
    #region FadeIn
    /// <summary>
    /// Records the target for FadeCompleteWithTarget and fades in over one second.
    /// </summary>
    public void FadeIn(GameObject _target)
    {
        target = _target;
        FadeIn(1);
    }

    /// <summary>
    /// The default length here is half a second, while the other parameterless overloads use one
    /// second.
    /// </summary>
    public void FadeIn()
    {
        FadeIn(0.5f);
    }

    public void FadeIn(float _duration)
    {
        FadeIn(_duration, Easing.Linear);
    }

    /// <summary>
    /// Runs alpha from 0 up to 1. SetColor applies the starting alpha before the first Update runs,
    /// and stamping cTime last is what makes Update begin animating.
    /// </summary>
    public void FadeIn(float _duration, Easing _easing)
    {
        type = Type.In;
        duration = _duration;
        easing = _easing;

        startValue = 0;
        endValue = 1;
        alphaValue = startValue;

        SetColor();
        SetPosition();
        cTime = Time.time;
    }
    #endregion

    #region FadeOut
    public void FadeOut(GameObject _target)
    {
        target = _target;
        FadeOut(1);
    }

    public void FadeOut()
    {
        FadeOut(1);
    }

    public void FadeOut(float _duration)
    {
        FadeOut(_duration, Easing.Linear);
    }

    /// <summary>
    /// Mirror of FadeIn that runs alpha from 1 down to 0.
    /// </summary>
    public void FadeOut(float _duration, Easing _easing)
    {
        type = Type.Out;
        duration = _duration;
        easing = _easing;

        startValue = 1;
        endValue = 0;
        alphaValue = startValue;

        SetColor();
        SetPosition();
        cTime = Time.time;
    }
    #endregion

    #region FadeInOut
    public void FadeInOut()
    {
        FadeInOut(1);
    }

    public void FadeInOut(float _duration)
    {
        FadeInOut(_duration, Easing.Linear);
    }

    /// <summary>
    /// Starts like FadeIn but also arms the midpoint swap. Update raises alpha from 0 toward 1 over
    /// duration/2, then reverses toward 0. For example, a duration of 2 gives about one second up
    /// and one second down.
    /// </summary>
    public void FadeInOut(float _duration, Easing _easing)
    {
        type = Type.InOut;
        duration = _duration;
        easing = _easing;

        startValue = 0;
        endValue = 1;
        alphaValue = startValue;

        SetColor();
        SetPosition();
        cTime = Time.time;
        shiftTime = cTime;
        canShift = true;
    }
    #endregion

    #region Fade
    public void Fade(Type _type)
    {
        Fade(_type, 1);
    }

    public void Fade(Type _type, float _duration)
    {
        Fade(_type, _duration, Easing.Linear);
    }

    /// <summary>
    /// Dispatches to the matching method; an enum value outside the three cases does nothing.
    /// </summary>
    public void Fade(Type _type, float _duration, Easing _easing)
    {
        switch (_type)
        {
            case Type.In: FadeIn(_duration, _easing); break;
            case Type.Out: FadeOut(_duration, _easing); break;
            case Type.InOut: FadeInOut(_duration, _easing); break;
        }
    }
    #endregion
    #endregion

    void Awake()
    {
        Instance = this;
        if (targetCamera == null)
        {
            targetCamera = Camera.main;
        }
        // Fades on startup using the inspector's type, duration and easing.
        if (playOnAwake)
        {
            Fade(type, duration, easing);
        }
    }

    void Start()
    {
        // Stretches the collider to 1000 by 1000 local units so that it reaches far past the
        // overlay.
        colliderScreen.transform.localScale = new Vector3(1000, 1000, 1);
    }

	void Update ()
    {
        // -1 is the idle value set by the field initialiser and again when a fade completes.
        if (cTime == -1)
        {
            return;
        }
        // The fade is still inside its time window. For example, with cTime 3.0 and duration 1.5
        // it runs while Time.time is 4.5 or less. The elapsed time, the start and end values and
        // the duration are handed to the chosen easing function.
        if (cTime + duration >= Time.time)
        {
            IsFading = true;
            switch (type)
            {
                case Type.In:
                    switch (easing)
                    {
                        case Easing.Back: alphaValue = FadeEasing.BackIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Bounce: alphaValue = FadeEasing.BounceIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Linear: alphaValue = FadeEasing.Linear((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Cubic: alphaValue = FadeEasing.CubicIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quad: alphaValue = FadeEasing.QuadIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quart: alphaValue = FadeEasing.QuartIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quint: alphaValue = FadeEasing.QuintIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Sine: alphaValue = FadeEasing.SineIn((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Strong: alphaValue = FadeEasing.StrongIn((Time.time - cTime), startValue, endValue, duration); break;
                    }
                    break;
                case Type.Out:
                    switch (easing)
                    {
                        case Easing.Back: alphaValue = FadeEasing.BackOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Bounce: alphaValue = FadeEasing.BounceOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Linear: alphaValue = FadeEasing.Linear((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Cubic: alphaValue = FadeEasing.CubicOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quad: alphaValue = FadeEasing.QuadOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quart: alphaValue = FadeEasing.QuartOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Quint: alphaValue = FadeEasing.QuintOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Sine: alphaValue = FadeEasing.SineOut((Time.time - cTime), startValue, endValue, duration); break;
                        case Easing.Strong: alphaValue = FadeEasing.StrongOut((Time.time - cTime), startValue, endValue, duration); break;
                    }
                    break;
                case Type.InOut:
                    // Midpoint test for InOut fades. Once alpha is within 0.01 of the end value
                    // during the first half, the ends are swapped and the half-timer restarts, so
                    // the second half eases from 1 back toward 0 measured from shiftTime.
                    if (Mathf.Abs(endValue - alphaValue) < 0.01f && canShift)
                    {
                        float temp = startValue;
                        startValue = endValue;
                        endValue = temp;

                        shiftTime = Time.time;
                        canShift = false;
                    }
                    switch (easing)
                    {
                        // Each half is given duration/2, while the overall window is still cTime +
                        // duration.
                        case Easing.Back: alphaValue = FadeEasing.BackInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Bounce: alphaValue = FadeEasing.BounceInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Linear: alphaValue = FadeEasing.Linear((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Cubic: alphaValue = FadeEasing.CubicInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Quad: alphaValue = FadeEasing.QuadInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Quart: alphaValue = FadeEasing.QuartInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Quint: alphaValue = FadeEasing.QuintInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Sine: alphaValue = FadeEasing.SineInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                        case Easing.Strong: alphaValue = FadeEasing.StrongInOut((Time.time - shiftTime), startValue, endValue, duration / 2f); break;
                    }
                    break;
            }
            SetColor();
            this.colliderScreen.enabled = true;
        }
        else
        {
            // Clearing the timers keeps Update idle until the next fade call.
            cTime = -1;
            shiftTime = cTime;
            IsFading = false;
            this.colliderScreen.enabled = false;
            // After a fade-out or in-out, the renderer and splash are hidden. After a fade-in they
            // stay visible at the last computed alpha. SetColor enables them again on the next
            // fade.
            if (!usingOnGUI && type != Type.In)
            {
                renderer.enabled = false;
                splash.enabled = false;
            }
            if (FadeComplete != null)
            {
                FadeComplete();
            }
            if (FadeCompleteWithType != null)
            {
                FadeCompleteWithType(type);
            }
            // The target event is skipped while no target has been set.
            if (FadeCompleteWithTarget != null && target != null)
            {
                FadeCompleteWithTarget(target);
            }
        }
    }

    void SetPosition()
    {
        if (usingOnGUI == true)
            return;
        if (targetCamera == null)
        {
            targetCamera = Camera.main;
        }
        // Places the overlay one unit in front of the camera along its forward axis and scales it
        // to 10 by 10, very thin along z.
        transform.position = targetCamera.transform.TransformPoint(new Vector3(0, 0, 1));
        transform.localScale = new Vector3(10, 10, 0.01f);
    }

    void SetColor()
    {
        if (usingOnGUI == true)
            return;
        if (renderer.enabled == false)
        {
            // Centres the splash using integer division. For example, a 1920-pixel-wide screen and
            // a 512-pixel-wide splash give x = 960 - 256 = 704.
            if (splashScreen != null) splash.pixelInset = new Rect(Screen.width / 2 - splashScreen.width / 2, Screen.height / 2 - splashScreen.height / 2, splashScreen.width, splashScreen.height);
            splash.texture = splashScreen;
            renderer.enabled = true;
            splash.enabled = true;
        }
        // Keeps the splash tint's RGB and replaces only its alpha. The material gets the
        // configured color at the same alpha.
        splash.color = new Color(splash.color.r, splash.color.g, splash.color.b, alphaValue);
        renderer.material.color = new Color(color.r, color.g, color.b, alphaValue);
    }

    void OnGUI()
    {
        if (usingOnGUI == false)
            return;
        // The alpha set on GUI.color applies to both textures drawn below it.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaValue);
        GUI.depth = 0;

        if (blackPixel != null)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
        if (splashScreen != null)
            GUI.DrawTexture(new Rect((Screen.width / 2) - (splashScreen.width / 2), (Screen.height / 2) - (splashScreen.height / 2), splashScreen.width, splashScreen.height), splashScreen);
    }

    IEnumerator CoroutineFadeInOut()
    {
        yield return new WaitForSeconds(0);
    }
    #endregion
}

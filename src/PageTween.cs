/*
 * Animates UI properties by interpolating between two endpoints along an AnimationCurve: a
 * Graphic's color, an Image's fill, a CanvasGroup's alpha, and, through the abstract Tween, a
 * RectTransform's anchored position, size, scale or rotation. Every component runs the same cycle:
 * Play or PlayReverse sets the endpoints and puts lerp at 0, Update waits out a delay, then
 * advances lerp by deltaTime/time and writes the curved value. At 1 it calls OnFinish and then
 * stops or restarts according to Effect. Awake runs InitG once to cache components and optionally
 * take the current value as an endpoint.
 */
using UnityEngine;
using System;

[Serializable]
public class UITweenColor : MonoBehaviour {
	/// <summary>
	/// Invoked each time a pass reaches the end and before any Loop or Pong restart, so it fires
	/// once per leg.
	/// </summary>
	public Action OnFinish = () => { };
	
	public Color from = Color.white, to = Color.white;
	/// <summary>
	/// When set, InitG replaces from or to with the graphic's color on first initialisation, so the
	/// tween starts or ends at the color the component already has.
	/// </summary>
	public bool fromCurrent = false, toCurrent = false;

	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	/// <summary>
	/// firstLoopDelay replaces delay only on the first pass of a Loop tween; later passes and
	/// non-loop tweens wait delay.
	/// </summary>
	public float time = 1f, firstLoopDelay = 0, delay = 0;
	
	public PlayOnStart playOnStart;
	public Effect effect;
	bool firstLoopDone = false;
	
	public enum PlayOnStart {
		None,
		Play,
		PlayReverse,
	}
	
	public enum Effect {
		None,
		Loop,
		Pong,
	}
	
	protected bool mStarted = false;
	/// <summary>
	/// -1 marks idle; Play sets 0, Update drives it to 1 and then resets it to -1.
	/// </summary>
	protected float lerp = -1;
	protected Color mfrom, mto;
	public bool isPlaying { get { return _isForward || _isReverse; } }
	protected bool _isForward = false, _isReverse = false;
	protected float startTime;
	protected RectTransform rt;
	protected bool init;
	
	protected UnityEngine.UI.Graphic graphic;
	
	void Awake()
	{
		InitG();
	}
	
	private void InitG() {
		if( init )
			return;
		init = true;
		rt = GetComponent<RectTransform>();
		graphic = GetComponent<UnityEngine.UI.Graphic>();
		
		if( fromCurrent )
			from = graphic.color;
		if( toCurrent )
			to = graphic.color;
	}
	
	void Start () {
		if( playOnStart == PlayOnStart.Play ) Play();
		if( playOnStart == PlayOnStart.PlayReverse ) PlayReverse();
	}
	
	void Update () {
		if( isPlaying && lerp != -1 ) {
			// mStarted makes the delay apply once per pass: on the first Update after Play,
			// startTime is pushed forward by the delay.
			if( !mStarted && lerp == 0 ) {
				mStarted = true;
				startTime = Time.time + ( effect == Effect.Loop && !firstLoopDone ? firstLoopDelay : delay );
			}
			if( Time.time < startTime )
				return;
			
			// Example: time 0.5 at 60 fps adds 2 × 1/60 ≈ 0.033 per frame, so a pass ends after
			// about 30 frames; Clamp01 keeps the final step from overshooting.
			lerp += ( 1f / time ) * Time.deltaTime;
			lerp = Mathf.Clamp01( lerp );
			// Color arithmetic is component-wise, alpha included, so curve values above 1 or below
			// 0 go past the endpoints.
			graphic.color = mfrom + (mto-mfrom) * curve.Evaluate(lerp);
			
			if( lerp >= 1 ) {
				OnFinish();
				// Play and PlayReverse put lerp back to 0 on restart; with Effect.None it stays -1
				// and Update ignores the component.
				lerp = -1;
				mStarted = false;
				if( effect != Effect.None )
					RestartWithEffect();
				else Stop();
			}
		}
	}
	
	void RestartWithEffect() {
		// Pong clears the flag of the finished direction before starting the opposite one, so
		// isPlaying stays true through the switch.
		if( effect == Effect.Pong ) {
			if( _isForward ) {
				_isForward = false;
				PlayReverse();
			} else if( _isReverse ) {
				_isReverse = false;
				Play();
			}
		} else if( effect == Effect.Loop ) {
			// Once set, every following pass waits delay instead of firstLoopDelay.
			if( !firstLoopDone )
				firstLoopDone = true;
			
			Play();
		}
	}
	
	public void Stop() {
		
		_isForward = false;
		_isReverse = false;
		
		// Stopping a Loop tween re-arms firstLoopDelay for the next Play.
		if( effect == Effect.Loop ) {
			firstLoopDone = false;
		}
	}
	
	public void Play() {
		InitG();
		mfrom = from;
		mto = to;
		
		mStarted = false;
		// The start color is applied at once, so the graphic shows from even while the delay runs.
		graphic.color = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isForward = true;
	}
	
	public void PlayReverse() {
		InitG();
		// Reverse only swaps the endpoints; direction matters just to Pong, which reads _isForward
		// and _isReverse.
		mfrom = to;
		mto = from;
		graphic.color = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isReverse = true;
	}
}


/// <summary>
/// Same cycle as the color tween applied to Image.fillAmount, with no separate first-loop delay.
/// </summary>
[Serializable]
public class UITweenFill : MonoBehaviour
{
	public float from = 0;
	
	public bool fromCurrent = false, toCurrent = false;
	
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public float time = 1f, delay = 0;
	
	public PlayOnStart playOnStart;
	public Effect effect;

	public Action OnFinish = () => { };
	
	public enum PlayOnStart
	{
		None,
		Play,
		PlayReverse,
	}
	
	public enum Effect
	{
		None,
		Loop,
		Pong,
	}
	
	protected bool mStarted = false;
	protected float lerp = -1;
	protected float mfrom, mto;
	public float to = 1;

	public bool isPlaying
	{
		get { return _isForward || _isReverse; }
	}

	protected bool _isForward = false, _isReverse = false;
	protected float startTime;
	protected UnityEngine.UI.Image image;
	protected bool init;
	public UnityEngine.UI.Image.FillMethod FillMethod;
	
	void Awake()
	{
		InitG();
	}
	
	private void InitG()
	{
		if (init)
			return;
		init = true;
		image = GetComponent<UnityEngine.UI.Image>();

		if (fromCurrent)
			from = image.fillAmount;
		if (toCurrent)
			to = image.fillAmount;
	}

	void Start()
	{
		if (playOnStart == PlayOnStart.Play)
			Play();
		if (playOnStart == PlayOnStart.PlayReverse)
			PlayReverse();
	}

	void Update()
	{
		if (isPlaying && lerp != -1)
		{
			if (!mStarted && lerp == 0)
			{
				mStarted = true;
				// Only delay applies here, on every pass including loop restarts.
				startTime = Time.time + delay;
			}

			if (Time.time < startTime)
				return;
			

			lerp += (1f / time) * Time.deltaTime;
			lerp = Mathf.Clamp01(lerp);
			
			image.fillAmount = mfrom + (mto - mfrom) * curve.Evaluate(lerp);

			if (lerp >= 1)
			{
				OnFinish();
				
				lerp = -1;
				mStarted = false;

				if (effect != Effect.None)
					RestartWithEffect();
				else
					Stop();
			}
		}
	}

	void RestartWithEffect()
	{
		if (effect == Effect.Loop)
		{
			Play();
		}
		else if (effect == Effect.Pong)
		{
			if (_isForward)
			{
				_isForward = false;
				PlayReverse();
			}
			else if (_isReverse)
			{
				_isReverse = false;
				Play();
			}
		}
	}

	public void Stop()
	{
		_isForward = false;
		_isReverse = false;
	}

	public void Play()
	{
		InitG();
		mfrom = from;
		mto = to;
		// The component's FillMethod is pushed onto the image on each start, overriding the
		// image's own setting.
		image.fillMethod = FillMethod;
		image.fillAmount = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isForward = true;
	}
	
	public void PlayReverse()
	{
		InitG();
		mfrom = to;
		mto = from;
		image.fillMethod = FillMethod;
		image.fillAmount = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isReverse = true;
	}
}


/// <summary>
/// Base for Vector3 tweens on a RectTransform: subclasses supply Current to read the property, Init
/// to apply the start value and UpdateMe to apply each frame's value.
/// </summary>
[Serializable]
public abstract class Tween : MonoBehaviour {
	public Action OnFinish = () => { };
	
	bool firstLoopDone = false;
	
	public Vector3 from = Vector3.zero;
	public bool fromCurrent;
	public Vector3 to = Vector3.zero;
	public bool toCurrent;
	
	[SerializeField]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public float time = 1f;
	public float firstLoopDelay = 0, delay = 0;
	public PlayOnStart playOnStart;
	public Effect effect;
	
	
	[Serializable]
	public enum PlayOnStart {
		None,
		Play,
		PlayReverse,
	}
	[Serializable]
	public enum Effect {
		None,
		Loop,
		Pong,
	}
	
	protected bool mStarted = false;
	protected float lerp = -1;
	protected Vector3 mfrom, mto;
	public bool isPlaying { get { return _isForward || _isReverse; } }
	protected bool _isForward = false, _isReverse = false;
	protected float startTime;
	protected RectTransform rt;
	protected bool init;
	
	void Awake()
	{
		InitG();
	}
	
	
	
	void InitG() {
		if( init )
			return;
		init = true;
		// rt is cached before Current is called because each subclass reads it.
		rt = GetComponent<RectTransform>();
		
		if( fromCurrent )
			from = Current();
		if( toCurrent )
			to = Current();
	}
	void Start () {
		if( playOnStart == PlayOnStart.Play ) Play();
		if( playOnStart == PlayOnStart.PlayReverse ) PlayReverse();
	}
	
	void Update () {
		if( isPlaying && lerp != -1 ) {
			if( !mStarted && lerp == 0 ) {
				mStarted = true;
				startTime = Time.time + ( effect == Effect.Loop && !firstLoopDone ? firstLoopDelay : delay );
			}
			if( Time.time < startTime )
				return;
			
			lerp += ( 1f / time ) * Time.deltaTime;
			lerp = Mathf.Clamp01( lerp );
			// The interpolated vector goes to UpdateMe, and the subclass decides which property it
			// lands on.
			UpdateMe( mfrom + (mto-mfrom) * curve.Evaluate(lerp) );
			
			if( lerp >= 1 ) {
				OnFinish();
				lerp = -1;
				mStarted = false;
				if( effect != Effect.None )
					RestartWithEffect();
				else Stop();
			}
		}
	}
	
	void RestartWithEffect() {
		if( effect == Effect.Pong ) {
			if( _isForward ) {
				_isForward = false;
				PlayReverse();
			} else if( _isReverse ) {
				_isReverse = false;
				Play();
			}
		} else if( effect == Effect.Loop ) {
			if( !firstLoopDone )
				firstLoopDone = true;
			Play();
		}
	}
	
	public void Stop() {
		_isForward = false;
		_isReverse = false;
		
		if( effect == Effect.Loop ) {
			firstLoopDone = false;
		}
	}
	
	public void Play() {
		InitG();
		mfrom = from;
		mto = to;
		
		mStarted = false;
		// Init puts the target at the start value right away, before any delay.
		Init(mfrom);
		startTime = Time.time;
		lerp = 0f;
		_isForward = true;
	}
	
	public void PlayReverse() {
		InitG();
		mfrom = to;
		mto = from;
		Init (mfrom);
		startTime = Time.time;
		lerp = 0f;
		_isReverse = true;
	}
	
	protected abstract void UpdateMe(Vector3 v);
	protected abstract void Init(Vector3 v);
	
	protected abstract Vector3 Current();
}
/// <summary>
/// anchoredPosition is a Vector2, so the z of from and to is dropped on write and read back as 0.
/// </summary>
public class UITweenPosition : Tween {
	protected override Vector3 Current() {
		return rt.anchoredPosition;		
	}
	
	protected override void UpdateMe(Vector3 v) {
		rt.anchoredPosition = v;
	}
	
	protected override void Init(Vector3 v) {
		rt.anchoredPosition = v;
	}
}
/// <summary>
/// sizeDelta is a Vector2 as well; z has no effect.
/// </summary>
public class UITweenSize : Tween
{
	protected override Vector3 Current()
	{
		return rt.sizeDelta;
	}
	
	protected override void UpdateMe(Vector3 v)
	{
		rt.sizeDelta = v;
	}
	
	protected override void Init(Vector3 v)
	{
		rt.sizeDelta = v;
	}
}

public class UITweenScale : Tween
{
	protected override Vector3 Current()
	{
		return rt.localScale;
	}
	
	protected override void UpdateMe(Vector3 v)
	{
		rt.localScale = v;
	}
	
	protected override void Init(Vector3 v)
	{
		rt.localScale = v;
	}
}


/// <summary>
/// Euler angles are interpolated component-wise, so a z tween from 350 to 10 turns 340 degrees
/// backwards rather than 20 forwards.
/// </summary>
public class UITweenRotation : Tween
{
	protected override Vector3 Current()
	{
		return rt.localRotation.eulerAngles;
	}
	
	protected override void UpdateMe(Vector3 v)
	{
		rt.localRotation = Quaternion.Euler(v);
	}
	
	protected override void Init(Vector3 v)
	{
		rt.localRotation = Quaternion.Euler(v);
	}
}


/// <summary>
/// Same cycle applied to a CanvasGroup's alpha, which fades every child of the group together;
/// InitG looks the CanvasGroup up on this object.
/// </summary>
[Serializable]
public class UITweenAlpha : MonoBehaviour
{
	public Action OnFinish = () => { };
	public float from = 0;
	public float to = 1;
	
	public bool fromCurrent = false, toCurrent = false;
	
	[SerializeField]
	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
	public float time = 1f;
	public float delay = 0;
	public PlayOnStart playOnStart;
	public Effect effect;
	
	
	
	
	[Serializable]
	public enum PlayOnStart
	{
		None,
		Play,
		PlayReverse,
	}
	
	[Serializable]
	public enum Effect
	{
		None,
		Loop,
		Pong,
	}
	
	protected bool mStarted = false;
	protected float lerp = -1;
	protected float mfrom, mto;
	public bool isPlaying
	{
		get { return _isForward || _isReverse; }
	}
	protected bool _isForward = false, _isReverse = false;
	protected float startTime;
	protected CanvasGroup canvasGroup;
	protected bool init;
	
	protected UnityEngine.UI.Graphic graphic;
	
	void Awake()
	{
		InitG();
	}
	
	private void InitG()
	{
		if (init)
			return;
		init = true;
		canvasGroup = GetComponent<CanvasGroup>();
		
		if (fromCurrent)
			from = canvasGroup.alpha;
		if (toCurrent)
			to = canvasGroup.alpha;
	}
	
	void Start()
	{
		if (playOnStart == PlayOnStart.Play)
			Play();
		if (playOnStart == PlayOnStart.PlayReverse)
			PlayReverse();
	}
	
	void Update()
	{
		if (isPlaying && lerp != -1)
		{
			if (!mStarted && lerp == 0)
			{
				mStarted = true;
				startTime = Time.time + delay;
			}
			if (Time.time < startTime)
				return;
			
			lerp += (1f / time) * Time.deltaTime;
			lerp = Mathf.Clamp01(lerp);

			canvasGroup.alpha = mfrom + (mto - mfrom) * curve.Evaluate(lerp);
			
			if (lerp >= 1)
			{
				OnFinish();
				lerp = -1;
				mStarted = false;
				
				if (effect != Effect.None)
					RestartWithEffect();
				else
					Stop();
			}
		}
	}
	
	void RestartWithEffect()
	{
		if (effect == Effect.Loop)
		{
			Play();
		}
		else if (effect == Effect.Pong)
		{
			if (_isForward)
			{
				_isForward = false;
				PlayReverse();
			}
			else if (_isReverse)
			{
				_isReverse = false;
				Play();
			}
		}
	}
	
	public void Stop()
	{
		_isForward = false;
		_isReverse = false;
	}
	
	public void Play()
	{
		InitG();
		mfrom = from;
		mto = to;

		canvasGroup.alpha = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isForward = true;
	}
	
	public void PlayReverse()
	{
		InitG();
		mfrom = to;
		mto = from;

		canvasGroup.alpha = mfrom;
		startTime = Time.time;
		lerp = 0f;
		_isReverse = true;
	}
}

/*
 * Shows a delta label such as "+3" or "-2" when an integer changes, by tweening a Text's position
 * and colour, and a child Image's colour if there is one. With usePref set, OnEnable subscribes
 * GoAnim to the observable and OnDisable removes it; otherwise callers pass values straight to
 * GoAnim. GoAnim calls Init, which adds and sets up the tweens, then restarts StartAnim. StartAnim
 * plays the tweens and stores lastValue as the new baseline.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IncrementAnim : MonoBehaviour
{
	private UITweenPosition tp;
	private UITweenColor tc;
	private Text text;

	private UITweenColor tc_child;
	private Image img;

	public ScriptFieldIntObservable pref;
	public int currentValue;
	public int lastValue;
	public bool isActif = true;
	public bool usePref = true;

	private UI ui;
	private bool forcePlay;

	[Header("TweenPos")]
	public Vector3 tp_initPos;
	public Vector3 tp_increment;
	public Vector3 tp_decrement;
    public AnimationCurve tp_curve;
	public float tp_time;
	public float tp_delay;

	[Header("TweenColor")]
    public Color tc_increment;
    public Color tc_decrement;
    public AnimationCurve tc_curve;
	public float tc_time;
	public float tc_delay;
	
	/// <summary>
	/// Running StartAnim coroutine, or null once it has finished; GoAnim uses this to decide
	/// whether to stop one first.
	/// </summary>
	private IEnumerator Cour;

	private void Start() {
		
	}

    private void OnEnable()
    {
        // A forced play keeps the lastValue given to ForcePlayAfterEnable. For example, 5 with the
        // pref at 8 plays "+3" on enable.
        if (!forcePlay)
        {
            lastValue = usePref ? pref.f.Get() : currentValue;
        }

		if (usePref)
		{
			Init(pref.f.Get());
			if (forcePlay)
				GoAnim(pref.f.Get());
			pref.f.addObserver(GoAnim);
		}
        forcePlay = false;
    }
    private void OnDisable()
    {
        if (usePref)
        {
            pref.f.removeObserver(GoAnim);
        }
    }

    private void Update() { }

    public void ForcePlayAfterEnable(int forceValue)
    {
        forcePlay = true;
        lastValue = forceValue;
    }

    public void Init(int newVal)
    {
		if (ui == null)
		{
			ui = FindObjectOfType<UI>();
		}
		if (text == null)
        {
            text = GetComponent<Text>();
        }
		if (tp == null)
		{
			tp = gameObject.AddComponent<UITweenPosition>();
			tp.from = tp_initPos;
			tp.curve = tp_curve;
		}
		if (tc == null)
		{
			tc = gameObject.AddComponent<UITweenColor>();
			tc.from = Color.white;
			tc.curve = tc_curve;

			if (tc_child == null && transform.GetComponentInChildren<Image>() != null)
			{
				img = GetComponentInChildren<Image>();
				tc_child = img.gameObject.AddComponent<UITweenColor>();
				tc_child.from = Color.white;
				tc_child.curve = tc_curve;
			}
		}
		tp.time = tp_time;
        tp.delay = tp_delay;
		tc.time = tc_time;
        tc.delay = tc_delay;
		if(tc_child != null)
		{
			tc_child.time = tc_time;
			tc_child.delay = tc_delay;
		}
		
		// The sign of the delta picks the direction; an unchanged value keeps the targets from the
		// previous call.
		if (newVal - lastValue > 0)
		{
			tp.to = tp_increment;
			tc.from = tc.to = tc_increment;
			if (tc_child != null)
			{
				tc_child.from = tc_child.to = tc_increment;
			}
		}
		else if (newVal - lastValue < 0)
		{
			tp.to = tp_decrement;
			tc.from = tc.to = tc_decrement;
			if (tc_child != null)
			{
				tc_child.from = tc_child.to = tc_decrement;
			}
		}

		// Lowering alpha by 1 makes an opaque start colour invisible, so the label fades in
		// towards the target colour.
		tc.from -= new Color(0, 0, 0, 1);
		text.rectTransform.localPosition = tp.from;
        text.color = tc.from;
		if (tc_child != null)
		{
			tc_child.from -= new Color(0, 0, 0, 1);
			img.color = tc_child.from;
		}
    }

    public void GoAnim(int newVal)
    {
        if (!isActif)
        {
            if (!usePref) {
                currentValue = newVal;
            }
            lastValue = usePref ? pref.f.Get() : currentValue;
            return;
        }
        if (lastValue == newVal) {
            return;
		}

		Init(newVal);

		if (!usePref) {
			currentValue = newVal;
		}

		// The delta uses lastValue, which changes only when StartAnim plays. So 10 to 12 to 15 in
		// quick succession restarts the animation and shows "+5".
		if (Cour == null) {
			StartCoroutine(Cour = StartAnim(newVal - lastValue));
		}
        else
        {
            StopCoroutine(Cour);
            tp.Stop();
			tc.Stop();
			if (tc_child != null)
			{
				tc_child.Stop();
			}

			StartCoroutine(Cour = StartAnim(newVal - lastValue));
		}
    }

    private IEnumerator StartAnim(int ecart)
    {
        yield return new WaitForSeconds(0.25f);

        if (ui != null && ui.inAnim)
        {
            while (ui.inAnim)
                yield return null;

            yield return new WaitForSeconds(0.5f);
        }
		
		// ToString already writes the minus sign, so only positive deltas get a "+".
		text.text = (ecart > 0 ? "+" : string.Empty) + ecart.ToString();

        tp.Play();
        tc.Play();
        if (tc_child != null)
        {
            tc_child.Play();
        }
        lastValue = usePref ? pref.f.Get() : currentValue;

		Cour = null;
        if (forcePlay)
        {
            forcePlay = false;
        }
    }
}

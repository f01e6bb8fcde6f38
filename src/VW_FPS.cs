using UnityEngine;

public class VW_FPS : MonoBehaviour
{
    public Font font;
    public Vector2 leftBottomOffset = new Vector2(100, 100);
    public FontStyle fontStyle;

    //Measurement
    public float updateInterval = 0.5F;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    public int fontSize = 30;
    public Color textColor = Color.red;

    GUIText _frameIndicator;
    Vector2 _leftTopOffset;

    // Use this for initialization
    void Start ()
	{
	    InvertOffset();
	    CreateGuiObject();

	    timeleft = updateInterval;
	    UnityEngine.Input.simulateMouseWithTouches = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
        timeleft -= Time.deltaTime;
        accum += Time.timeScale/Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            _frameIndicator.text = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    private void CreateGuiObject()
    {
        _frameIndicator = new GameObject("HUDScore").AddComponent<GUIText>();
        _frameIndicator.font = font;
        _frameIndicator.fontSize = fontSize;
        _frameIndicator.fontStyle = fontStyle;
        _frameIndicator.color = textColor;
        _frameIndicator.pixelOffset = _leftTopOffset;
    }

    void InvertOffset()
    {
        _leftTopOffset = new Vector2(leftBottomOffset.x, Screen.height - leftBottomOffset.y);
    }
}

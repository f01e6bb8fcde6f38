/*
 * Keeps the current run's score and the best score, and draws the score as an on-screen label. A
 * peak pass adds one, a peak touch only redraws, and a game reset saves a beaten record before
 * zeroing the score. Start must run before any of these notifications arrive, since the handlers
 * write to the label it creates.
 */
using UnityEngine;

public class VW_ScoreManager : MonoBehaviour
{
    public Font font;
    public FontStyle fontStyle;
    public Vector2 topRightOffset = new Vector2(200, 100);
    public int fontSize = 30;
    public Color textColor = Color.red;
    int highScore = 0;
    int score = 0;
    Vector2 _bottomLeftOffset;
    GUIText _scoreIndicator;
    float _sizeRatioX;
    float _sizeRatioY;

    void Start()
    {
        //ratio is calculated for 1820 x 1024 canvas size
        _sizeRatioX = Screen.width/1820f;
        _sizeRatioY = Screen.height/1024f;

        InvertOffset();
        CreateGuiObject();

        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_peak_pass);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_peak_touch);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_reset);

        highScore = VW_SaveManager.LoadHighScore();

		VW_KongregateAPI.DefaultAPI().InitAPI();
    }

    void InvertOffset()
    {
        // Scales the offset from the 1820 x 1024 reference to this screen and measures it from the
        // right and top edges, e.g. on 910 x 512 the default (200, 100) becomes (810, 462) pixels.
        _bottomLeftOffset = new Vector2(Screen.width - topRightOffset.x * _sizeRatioX, Screen.height - topRightOffset.y * _sizeRatioY);
    }

    void CreateGuiObject()
    {
        _scoreIndicator = new GameObject("HUDScore").AddComponent<GUIText>();
		// With x and y at 0 the label is anchored at the screen's bottom-left corner, so
		// pixelOffset is measured from there.
		_scoreIndicator.transform.position = new Vector3(0, 0, 200);
        _scoreIndicator.transform.localScale = Vector3.zero;
        _scoreIndicator.font = font;
        _scoreIndicator.fontSize = fontSize;
        _scoreIndicator.fontStyle = fontStyle;
        _scoreIndicator.color = textColor;
        _scoreIndicator.pixelOffset = _bottomLeftOffset;
        _scoreIndicator.text = score.ToString();
    }

    void on_peak_pass(VW_Notification notification)
    {
        score = score + 1;
        RefreshScore();
    }

    void on_peak_touch(VW_Notification notification)
    {
        RefreshScore();
    }

    void on_game_reset(VW_Notification notification)
    {
		if(score > highScore)
		{
			highScore = score;
			VW_SaveManager.SaveHighScore(highScore); 
		}
        score = 0;
        RefreshScore();
    }

    void RefreshScore()
    {
        _scoreIndicator.text = score.ToString();
    }

    public int GetHighScore()
    {
        // Folds a record from the running game into the high score before returning it, so a
        // caller sees it even before on_game_reset runs; the stat is also submitted on every call.
        if (score > highScore)
        {
            highScore = score;
            VW_SaveManager.SaveHighScore(highScore);
        }
		VW_KongregateAPI.DefaultAPI().SubmitIntStat(VW_Consts.k_highskore, highScore); //submit for kong
        return highScore;
    }

    public int GetScore()
    {
        return score;
    }
}

/*
 * Builds and drives the game's menu screens at runtime out of legacy GUITexture and GUIText
 * objects: a main menu, a pause window, a score window, a credits window, a sound toggle icon and
 * a start-up hint text. Every widget is placed from layout constants given in an 1820x1024 design
 * space, which are scaled to the real screen by ratios that Start computes once. Control runs
 * through VW_NotificationCenter: each clickable widget gets a VW_GuiButtonClickReceiver whose
 * Action holds a notification name, and Start registers this component for those names, which the
 * public on_... handlers below carry. MenuState records which screen is up and decides what Escape
 * and the score window's continue button do, while Time.timeScale is set to 0 on pause and back to
 * 1 when leaving the pause window or an in-game score window. Widgets are created the first time
 * they are shown and are afterwards only enabled or disabled.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start fetches VW_ScoreManager from this GameObject, and the score and death handlers call it
/// without a null check, so Unity is made to add that component alongside this one.
/// </summary>
[RequireComponent(typeof(VW_ScoreManager))]
public class VW_Menu : MonoBehaviour
{
    // original screen size from designer
    const float origScreenWidth = 1820;
    const float origScreenHeight = 1024;

    // main menu widgets
    const float _mainMenuBackgroundZIndex = 100;
    const float _mainMenuBackgroundX = 000;
    const float _mainMenuBackgroundY = 000;
    const float _mainMenuBackgroundWidth = 1820;
    const float _mainMenuBackgroundHeight = 1024;
    /// <summary>
    /// Z values become each widget's transform z and order the layers: main menu background 100,
    /// its buttons 110, popup backgrounds 150 with their buttons and texts at 160, and the sound
    /// icon 200 on top.
    /// </summary>
    const float _mainMenuStartZIndex = 110;
    /// <summary>
    /// For the four main menu buttons, X is only the slide-in target, because each button starts at
    /// X = _mainMenuBackgroundWidth and moves left until it reaches this value. Y counts up from
    /// the bottom edge, since each widget's transform sits at the viewport origin and its
    /// pixelInset is an offset from there.
    /// </summary>
    const float _mainMenuStartX = 355;
    const float _mainMenuStartY = 499;
    const float _mainMenuStartWidth = 270;
    const float _mainMenuStartHeight = 365;
    const float _mainMenuScoreZIndex = 110;
    const float _mainMenuScoreX = 820;
    const float _mainMenuScoreY = 499;
    const float _mainMenuScoreWidth = 270;
    const float _mainMenuScoreHeight = 365;
    const float _mainMenuCreditsZIndex = 110;
    const float _mainMenuCreditsX = 1410;
    const float _mainMenuCreditsY = 499;
    const float _mainMenuCreditsWidth = 270;
    const float _mainMenuCreditsHeight = 360;
    const float _mainMenuExitZIndex = 110;
    const float _mainMenuExitX = 1105;
    const float _mainMenuExitY = 159;
    const float _mainMenuExitWidth = 270;
    const float _mainMenuExitHeight = 365;

    // sound button
    const float _soundIconZIndex = 200;
    /// <summary>
    /// The sound icon keeps this one rectangle in both states; toggling changes only its texture
    /// and Action.
    /// </summary>
    const float _soundIconX = 1628;
    const float _soundIconY = 832;
    const float _soundIconWidth = 64;
    const float _soundIconHeight = 64;

    // pause window widgets
    const float _pauseBackgroundZIndex = 150;
    const float _pauseBackgroundX = 000;
    const float _pauseBackgroundY = 000;
    const float _pauseBackgroundWidth = 1820;
    const float _pauseBackgroundHeight = 1024;
    const float _pauseContinueZIndex = 160;
    const float _pauseContinueX = 475;
    const float _pauseContinueY = 294;
    const float _pauseContinueWidth = 655;
    const float _pauseContinueHeight = 585;
    const float _pauseExitZIndex = 160;
    const float _pauseExitX = 1240;
    const float _pauseExitY = 279;
    const float _pauseExitWidth = 435;
    const float _pauseExitHeight = 585;
    
    // score window widgets
    const float _scoreBackgroundZIndex = 150;
    const float _scoreBackgroundX = 000;
    const float _scoreBackgroundY = 000;
    const float _scoreBackgroundWidth = 1820;
    const float _scoreBackgroundHeight = 1024;
    const float _scoreContinueZIndex = 160;
    const float _scoreContinueX = 1320;
    const float _scoreContinueY = 584;
    const float _scoreContinueWidth = 455;
    const float _scoreContinueHeight = 420;
    const float _scoreLableZIndex = 160;
    const float _scoreLableX = 115;
    const float _scoreLableY = 514;
    const float _scoreLableWidth = 470;
    const float _scoreLableHeight = 220;
    const float _scoreScoreZIndex = 160;
    const float _scoreScoreX = 910;
    const float _scoreScoreY = 640;
    /// <summary>
    /// The high score text shares the score text's X and z and sits 200 design units lower (640 vs
    /// 440). Text widgets take a pixelOffset point rather than a rectangle.
    /// </summary>
    const float _scoreHighScoreX = 910;
    const float _scoreHighScoreY = 440;
    /// <summary>
    /// Channels are written on the 0 to 255 scale and divided by 255f because Color expects 0 to 1.
    /// The float divisor keeps this from being integer division, which would turn 209/255 into 0.
    /// </summary>
    readonly Color _scoreFontColor = new Color(209 / 255f, 255 / 255f, 02 / 255f);
    const int _scoreFontSize = 50;

    // credits window widgets
    const float _creditsBackgroundZIndex = 150;
    const float _creditsBackgroundX = 000;
    const float _creditsBackgroundY = 000;
    const float _creditsBackgroundWidth = 1820;
    const float _creditsBackgroundHeight = 1024;
    const float _creditsContinueZIndex = 160;
    /// <summary>
    /// This is the same rectangle as the score window's continue button, so both popups put their
    /// continue button in one place.
    /// </summary>
    const float _creditsContinueX = 1320;
    const float _creditsContinueY = 584;
    const float _creditsContinueWidth = 455;
    const float _creditsContinueHeight = 420;

    // notification text's properties
    const float _notificationZIndex = 160;
    /// <summary>
    /// This point is the middle of the design space, and with the MiddleCenter anchor set in
    /// ShowNotification it becomes the text's centre rather than its corner.
    /// </summary>
    const float _notificationX = 910;
    const float _notificationY = 512;
    const int _notificationFontSize = 60;
    readonly Color _notificationFontColor = Color.green;
	
	// resource textures
	public Texture2D	SoundOnIcon;
	public Texture2D	SoundOffIcon;
    public Texture2D MainMenuBackground;
    public Texture2D MainMenuStartButton;
    public Texture2D MainMenuScoreButton;
    public Texture2D MainMenuCreditButton;
    public Texture2D MainMenuExitButton;
    public Texture2D PauseWindowBackground;
    public Texture2D PauseWindowExitButton;
    public Texture2D PauseWindowContinueButton;
    public Texture2D ScoreWindowBackground;
    public Texture2D ScoreWindowScoreLabel;
    public Texture2D ScoreWindowContinueButton;
    public Texture2D CreditsWindowBackground;
    public Texture2D CreditsWindowContinueButton;

	// current state of the menu
    [HideInInspector]
    public VW_Consts.MenuStates MenuState;

    /// <summary>
    /// These are the design-to-screen scale factors and stay zero until Start fills them, so a
    /// GetScaledRect call before then yields a zero rectangle. X and Y are kept separate, so a
    /// screen whose aspect differs from 1820:1024 stretches the layout.
    /// </summary>
    float _sizeRatioX = 0.0f;
    float _sizeRatioY = 0.0f;

    // score manager
    VW_ScoreManager scoreManager;
    bool tempStarted = false;

    // font resource
    Font _font;
    #region gui texture references for menu

    // main menu widgets
    GUITexture _mainMenuBackground;
    GUITexture _mainMenuStartButton;
    GUITexture _mainMenuScoreButton;
    GUITexture _mainMenuCreditsButton;
    GUITexture _mainMenuExitButton;

	// sound button
	GUITexture _soundIconTex;
	bool _soundIsOn;

    // pause window widgets
    GUITexture _pauseBackgroundTex;
    GUITexture _pauseContinueTex;
    GUITexture _pauseExitTex;

    // score window widgets
    GUITexture _scoreBackgroundTex;
    GUITexture _scoreContinueTex;
    GUITexture _scoreLableTex;
    /// <summary>
    /// This is created only the first time ShowScoreWindow gets a score of zero or more, whereas
    /// the high score text is shown with every score window.
    /// </summary>
    GUIText _scoreScoreText;
    GUIText _scoreHighScoreText;

    // credits window widgets
    GUITexture _creditsBackgroundTex;
    GUITexture _creditsContinueTex;

    // notification text
    GUIText _notificationText;

    #endregion

    /// <summary>
    /// Order matters here: the ratios must be set before ShowSoundOnButton and ShowMainMenuWindow
    /// size their widgets, and the font must be loaded before any score text uses it.
    /// </summary>
    void Start()
    {
		
        scoreManager = gameObject.GetComponent<VW_ScoreManager>();
        _sizeRatioX = Screen.width / origScreenWidth;
        _sizeRatioY = Screen.height / origScreenHeight;

		#region register global events
		
        // Each name registered here matches a public handler in this class, and the click
        // receivers' Actions and PostNotification calls use these same constants.
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_start_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_sound_on_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_sound_off_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_about_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_exit_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_credits_continue_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_pause_continue_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_pause_exit_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_score_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_score_continue_click);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_pause);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_dead);
        VW_NotificationCenter.DefaultCenter().AddObserver(this, VW_Consts.on_game_startup);
		
		#endregion
		
        // load score font
        _font = Resources.Load<Font>("Scrobbly");

		// show sound icon button
		ShowSoundOnButton();

        // The background appears at once and the four buttons slide in over the next seconds,
        // while MenuState already reads Main.
        ShowMainMenuWindow();

        MenuState = VW_Consts.MenuStates.Main;
    }
	
	/// <summary>
	/// Escape opens the pause window only during play (MenuState None); in every menu state,
	/// including Pause itself, the key does nothing here. The posted notification returns to
	/// on_game_pause through the observer registered in Start.
	/// </summary>
	void Update()
	{
        if (MenuState == VW_Consts.MenuStates.None && Input.GetKeyDown(KeyCode.Escape))
        {
            VW_NotificationCenter.DefaultCenter().PostNotification(this, VW_Consts.on_game_pause);
        }
	}

    /// <summary>
    /// Scales a design-space rectangle to screen pixels. For example, on a 1280x720 screen both
    /// ratios are about 0.703, so the sound icon's (1628, 832, 64, 64) becomes about (1145, 585,
    /// 45, 45).
    /// </summary>
    Rect GetScaledRect(float x, float y, float width, float height)
    {
        return new Rect(x * _sizeRatioX,
                        y * _sizeRatioY,
                        width * _sizeRatioX,
                        height * _sizeRatioY);
    }

    /// <summary>
    /// This is the point version of GetScaledRect and is used for the GUIText pixelOffset values.
    /// </summary>
    Vector2 GetScaledVector2(float x, float y)
    {
        return new Vector2(x * _sizeRatioX, y * _sizeRatioY);
    }

    public void on_game_pause(VW_Notification notification)
    {
        // A timeScale of 0 stops scaled time for the whole game, not just this menu. Both ways out
        // of the pause window set it back to 1.
        Time.timeScale = 0;

        MenuState = VW_Consts.MenuStates.Pause;
        ShowPauseWindow();
    }

    #region action handlers for main menu

    public void ShowMainMenuWindow()
    {
        ShowMainMenuBackground();
        ShowMainMenuButtons();
    }

    // following show functions create/enable gui texture objects

    #region show functions for main menu

    public void ShowMainMenuBackground()
    {
        // Every Show method follows the same create-or-reenable pattern: the first call builds a
        // new GameObject with the widget, later calls reuse it and switch it back on, and all
        // properties are reapplied either way.
        if (!_mainMenuBackground)
        {
            _mainMenuBackground = new GameObject("BackGround").AddComponent<GUITexture>();
        }
        else
        {
            _mainMenuBackground.enabled = true;
        }

        _mainMenuBackground.transform.position = new Vector3(0.0f, 0.0f, _mainMenuBackgroundZIndex);
        // A zero scale makes the widget's on-screen size come from pixelInset alone rather than
        // from the transform.
        _mainMenuBackground.transform.localScale = Vector3.zero;

        // This uses the raw screen size instead of GetScaledRect, which gives the same result as
        // scaling the 1820x1024 background constants.
        _mainMenuBackground.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
        _mainMenuBackground.texture = MainMenuBackground;
    }

    /// <summary>
    /// The Hide methods only disable widgets; the objects stay in the scene for the next Show.
    /// </summary>
    public void HideMainMenuBackground()
    {
        if (_mainMenuBackground)
        {
            _mainMenuBackground.enabled = false;
        }
    }

    public void ShowMainMenuButtons()
    {
        // Delays from 0.1 to 1.3 seconds, 0.4 apart, stagger the buttons. The value 800 is the
        // slide speed in screen pixels per second and is not scaled by the ratios.
        StartCoroutine(MoveinStartButton(0.1f, 800));
        StartCoroutine(MoveinScoreButton(0.5f, 800));
        StartCoroutine(MoveinAboutButton(0.9f, 800));
        StartCoroutine(MoveinExitButton(1.3f, 800));
    }

    /// <summary>
    /// Each field is checked because a button exists only after its coroutine has run its first
    /// step.
    /// </summary>
    public void HideMainMenuButtons()
    {
        if (_mainMenuStartButton)
        {
            _mainMenuStartButton.enabled = false;
        }

        if (_mainMenuScoreButton)
        {
            _mainMenuScoreButton.enabled = false;
        }

        if (_mainMenuCreditsButton)
        {
            _mainMenuCreditsButton.enabled = false;
        }

        if (_mainMenuExitButton)
        {
            _mainMenuExitButton.enabled = false;
        }
    }

    /// <summary>
    /// Places the start button off the right edge, waits delay seconds, then slides it left one
    /// frame at a time. At ratio 1, for example, xMin travels from 1820 to 355, which is 1465
    /// pixels at 800 per second, about 1.8 seconds. At 60 frames per second each step is about 13
    /// pixels, so the button can stop up to one step left of the target.
    /// </summary>
    IEnumerator MoveinStartButton(float delay, float speed)
    {
        if (!_mainMenuStartButton)
        {
            _mainMenuStartButton = new GameObject("StartButton").AddComponent<GUITexture>();
        }

        // This is needed when the button already exists from an earlier show and
        // HideMainMenuButtons has disabled it.
        _mainMenuStartButton.enabled = true;

        VW_GuiButtonClickReceiver gb = _mainMenuStartButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!gb)
        {
            gb = _mainMenuStartButton.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        // The Action is reassigned on every show, which also restores the Action that
        // DisableMainMenuWindow cleared.
        gb.Action = VW_Consts.on_start_click;

        _mainMenuStartButton.transform.position = new Vector3(0.0f, 0.0f, _mainMenuStartZIndex);
        _mainMenuStartButton.transform.localScale = Vector3.zero;

        // The X passed here is the design width, so the button starts just past the right edge
        // with its final Y and size.
        _mainMenuStartButton.pixelInset = GetScaledRect(_mainMenuBackgroundWidth, _mainMenuStartY, _mainMenuStartWidth, _mainMenuStartHeight);
        _mainMenuStartButton.texture = MainMenuStartButton;

        // WaitForSeconds and Time.deltaTime both follow Time.timeScale, so at timeScale 0 the
        // button would neither start nor move.
        yield return new WaitForSeconds(delay);

        // The target is compared in screen pixels, which is why it is multiplied by _sizeRatioX.
        while (_mainMenuStartButton.pixelInset.xMin > _mainMenuStartX * _sizeRatioX)
        {
            // Rect is a struct, so a new one is assigned each frame with only xMin changed.
            _mainMenuStartButton.pixelInset = new Rect(_mainMenuStartButton.pixelInset.xMin - speed * Time.deltaTime,
                                                       _mainMenuStartButton.pixelInset.yMin,
                                                       _mainMenuStartButton.pixelInset.width,
                                                       _mainMenuStartButton.pixelInset.height);
            yield return null;
        }

    }

    /// <summary>
    /// Follows the same steps as MoveinStartButton for the score button, with target X 820 and
    /// posting on_score_click.
    /// </summary>
    IEnumerator MoveinScoreButton(float delay, float speed)
    {
        if (!_mainMenuScoreButton)
        {
            _mainMenuScoreButton = new GameObject("ScoreButton").AddComponent<GUITexture>();
        }

        _mainMenuScoreButton.enabled = true;

        VW_GuiButtonClickReceiver gb = _mainMenuScoreButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!gb)
        {
            gb = _mainMenuScoreButton.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        gb.Action = VW_Consts.on_score_click;

        _mainMenuScoreButton.transform.position = new Vector3(0.0f, 0.0f, _mainMenuScoreZIndex);
        _mainMenuScoreButton.transform.localScale = Vector3.zero;

        _mainMenuScoreButton.pixelInset = GetScaledRect(_mainMenuBackgroundWidth, _mainMenuScoreY, _mainMenuScoreWidth, _mainMenuScoreHeight);
        _mainMenuScoreButton.texture = MainMenuScoreButton;

        yield return new WaitForSeconds(delay);

        while (_mainMenuScoreButton.pixelInset.xMin > _mainMenuScoreX * _sizeRatioX)
        {
            _mainMenuScoreButton.pixelInset = new Rect(_mainMenuScoreButton.pixelInset.xMin - speed * Time.deltaTime,
                                                       _mainMenuScoreButton.pixelInset.yMin,
                                                       _mainMenuScoreButton.pixelInset.width,
                                                       _mainMenuScoreButton.pixelInset.height);
            yield return null;
        }
    }

    /// <summary>
    /// Follows the same steps for the credits button, whose object is named AboutButton and whose
    /// Action is on_about_click, with target X 1410.
    /// </summary>
    IEnumerator MoveinAboutButton(float delay, float speed)
    {
        if (!_mainMenuCreditsButton)
        {
            _mainMenuCreditsButton = new GameObject("AboutButton").AddComponent<GUITexture>();
        }

        _mainMenuCreditsButton.enabled = true;

        VW_GuiButtonClickReceiver gb = _mainMenuCreditsButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!gb)
        {
            gb = _mainMenuCreditsButton.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        gb.Action = VW_Consts.on_about_click;

        _mainMenuCreditsButton.transform.position = new Vector3(0.0f, 0.0f, _mainMenuCreditsZIndex);
        _mainMenuCreditsButton.transform.localScale = Vector3.zero;

        _mainMenuCreditsButton.pixelInset = GetScaledRect(_mainMenuBackgroundWidth, _mainMenuCreditsY, _mainMenuCreditsWidth, _mainMenuCreditsHeight);
        _mainMenuCreditsButton.texture = MainMenuCreditButton;

        yield return new WaitForSeconds(delay);

        while (_mainMenuCreditsButton.pixelInset.xMin > _mainMenuCreditsX * _sizeRatioX)
        {
            _mainMenuCreditsButton.pixelInset = new Rect(_mainMenuCreditsButton.pixelInset.xMin - speed * Time.deltaTime,
                                                       _mainMenuCreditsButton.pixelInset.yMin,
                                                       _mainMenuCreditsButton.pixelInset.width,
                                                       _mainMenuCreditsButton.pixelInset.height);
            yield return null;
        }
    }

    /// <summary>
    /// Follows the same steps for the exit button, which slides to X 1105 on a lower row at Y 159.
    /// </summary>
    IEnumerator MoveinExitButton(float delay, float speed)
    {
        if (!_mainMenuExitButton)
        {
            _mainMenuExitButton = new GameObject("ExitButton").AddComponent<GUITexture>();
        }

        _mainMenuExitButton.enabled = true;

        VW_GuiButtonClickReceiver gb = _mainMenuExitButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!gb)
        {
            gb = _mainMenuExitButton.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        gb.Action = VW_Consts.on_exit_click;

        _mainMenuExitButton.transform.position = new Vector3(0.0f, 0.0f, _mainMenuExitZIndex);
        _mainMenuExitButton.transform.localScale = Vector3.zero;

        _mainMenuExitButton.pixelInset = GetScaledRect(_mainMenuBackgroundWidth, _mainMenuExitY, _mainMenuExitWidth, _mainMenuExitHeight);
        _mainMenuExitButton.texture = MainMenuExitButton;

        yield return new WaitForSeconds(delay);

        while (_mainMenuExitButton.pixelInset.xMin > _mainMenuExitX * _sizeRatioX)
        {
            _mainMenuExitButton.pixelInset = new Rect(_mainMenuExitButton.pixelInset.xMin - speed * Time.deltaTime,
                                                      _mainMenuExitButton.pixelInset.yMin,
                                                      _mainMenuExitButton.pixelInset.width,
                                                      _mainMenuExitButton.pixelInset.height);
            yield return null;
        }
    }

    /// <summary>
    /// This is used only when leaving the menu for play; popups over the menu use
    /// DisableMainMenuWindow instead.
    /// </summary>
    void HideMainMenuWindow()
    {
        HideMainMenuButtons();
        HideMainMenuBackground();
    }

    /// <summary>
    /// Leaves the main menu visible behind a popup but sets each button receiver's Action to empty,
    /// so the buttons no longer carry their notification names. The next ShowMainMenuWindow
    /// restores them through the Movein coroutines.
    /// </summary>
    public void DisableMainMenuWindow()
    {
        VW_GuiButtonClickReceiver cr;

        if (_mainMenuStartButton)
        {
            cr = _mainMenuStartButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
            if (cr)
            {
                cr.Action = string.Empty;
            }
        }

        if (_mainMenuScoreButton)
        {
            cr = _mainMenuScoreButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
            if (cr)
            {
                cr.Action = string.Empty;
            }
        }

        if (_mainMenuCreditsButton)
        {
            cr = _mainMenuCreditsButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
            if (cr)
            {
                cr.Action = string.Empty;
            }
        }

        if (_mainMenuExitButton)
        {
            cr = _mainMenuExitButton.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
            if (cr)
            {
                cr.Action = string.Empty;
            }
        }
    }

    #endregion

    public void on_start_click(VW_Notification notification)
    {
        HideMainMenuWindow();

        // MenuState None is what lets Update turn Escape into a pause from the next frame onward.
        MenuState = VW_Consts.MenuStates.None;

        VW_NotificationCenter.DefaultCenter().PostNotification(this, VW_Consts.on_game_reset);
    }

    /// <summary>
    /// Credits open on top of the still-visible main menu, whose buttons are made inert first.
    /// </summary>
    public void on_about_click(VW_Notification notification)
    {
        DisableMainMenuWindow();

        ShowCreditsWindow();

        MenuState = VW_Consts.MenuStates.Credits;
    }

    public void on_score_click(VW_Notification notification)
    {
        DisableMainMenuWindow();

        // A score of -1 opens the window without the current score label and text, so only the
        // stored high score is shown.
        ShowScoreWindow(-1, scoreManager.GetHighScore());

        // ScoreMenu, not ScoreInGame, is what makes on_score_continue_click return to the main
        // menu.
        MenuState = VW_Consts.MenuStates.ScoreMenu;
    }

    public void on_exit_click(VW_Notification notification)
    {
        Application.Quit();
    }

    #endregion

    #region action handlers for game sound on/off
	
	/// <summary>
	/// Shows the icon in its on state, where a click posts on_sound_on_click and switches to the
	/// off state. This method and ShowSoundOffButton share one object and one rectangle and differ
	/// only in texture and Action.
	/// </summary>
	void ShowSoundOnButton()
	{
		if (!_soundIconTex)
		{
            _soundIconTex = new GameObject("SoundIcon").AddComponent<GUITexture>();
        }
        else
        {
            _soundIconTex.enabled = true;
        }

        _soundIconTex.transform.position = new Vector3(0.0f, 0.0f, _soundIconZIndex);
		_soundIconTex.transform.localScale = Vector3.zero;
		
		_soundIconTex.pixelInset = GetScaledRect(_soundIconX, _soundIconY, _soundIconWidth, _soundIconHeight);
        _soundIconTex.texture = SoundOnIcon;
		
		VW_GuiButtonClickReceiver cr = _soundIconTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
		if (!cr)
		{
			cr = _soundIconTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
		}
		
		cr.Action = VW_Consts.on_sound_on_click;
	}
	
	void ShowSoundOffButton()
	{
		if (!_soundIconTex)
		{
            _soundIconTex = new GameObject("SoundIcon").AddComponent<GUITexture>();
        }
        else
        {
            _soundIconTex.enabled = true;
        }

        _soundIconTex.transform.position = new Vector3(0.0f, 0.0f, _soundIconZIndex);
		_soundIconTex.transform.localScale = Vector3.zero;
		
		_soundIconTex.pixelInset = GetScaledRect(_soundIconX, _soundIconY, _soundIconWidth, _soundIconHeight);
        _soundIconTex.texture = SoundOffIcon;
		
		VW_GuiButtonClickReceiver cr = _soundIconTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
		if (!cr)
		{
			cr = _soundIconTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
		}
		
		cr.Action = VW_Consts.on_sound_off_click;
	}
	
	/// <summary>
	/// Runs when the on icon is clicked: it swaps the icon to off and disables the main camera's
	/// AudioListener, so nothing is heard through it. The sound state lives only in that listener's
	/// enabled flag and in which icon is shown.
	/// </summary>
	public void on_sound_on_click()
	{
	    ShowSoundOffButton();

        AudioListener al = Camera.main.GetComponent<AudioListener>();
        if (al)
        {
            al.enabled = false;
        }
    }

    /// <summary>
    /// Does the reverse of on_sound_on_click: the icon goes back to on and the listener is enabled
    /// again.
    /// </summary>
    public void on_sound_off_click()
	{
		ShowSoundOnButton();

        AudioListener al = Camera.main.GetComponent<AudioListener>();
        if (al)
        {
            al.enabled = true;
        }
	}
	
    #endregion

    #region action handlers for pause informations

    /// <summary>
    /// Shows the full-screen background at z 150 with its two buttons at 160 above it, over the
    /// frozen game.
    /// </summary>
    void ShowPauseWindow()
    {
        ShowPauseBackground();
        ShowPauseContinueButton();
        ShowPauseExitButton();
    }

    void ShowPauseBackground()
    {
        if (!_pauseBackgroundTex)
        {
            _pauseBackgroundTex = new GameObject("PauseBackgroundWindow").AddComponent<GUITexture>();
        }
        else
        {
            _pauseBackgroundTex.enabled = true;
        }

        _pauseBackgroundTex.transform.position = new Vector3(0.0f, 0.0f, _pauseBackgroundZIndex);
        _pauseBackgroundTex.transform.localScale = Vector3.zero;

        _pauseBackgroundTex.pixelInset = GetScaledRect(_pauseBackgroundX, _pauseBackgroundY, _pauseBackgroundWidth, _pauseBackgroundHeight);
        _pauseBackgroundTex.texture = PauseWindowBackground;
    }

    /// <summary>
    /// The continue and exit buttons each own a click receiver whose Action is set again on every
    /// show.
    /// </summary>
    void ShowPauseContinueButton()
    {
        if (!_pauseContinueTex)
        {
            _pauseContinueTex = new GameObject("PauseContinueButton").AddComponent<GUITexture>();
        }
        else
        {
            _pauseContinueTex.enabled = true;
        }

        _pauseContinueTex.transform.position = new Vector3(0.0f, 0.0f, _pauseContinueZIndex);
        _pauseContinueTex.transform.localScale = Vector3.zero;

        _pauseContinueTex.pixelInset = GetScaledRect(_pauseContinueX, _pauseContinueY, _pauseContinueWidth, _pauseContinueHeight);
        _pauseContinueTex.texture = PauseWindowContinueButton;

        VW_GuiButtonClickReceiver cr = _pauseContinueTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!cr)
        {
            cr = _pauseContinueTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        cr.Action = VW_Consts.on_pause_continue_click;
    }

    void ShowPauseExitButton()
    {
        if (!_pauseExitTex)
        {
            _pauseExitTex = new GameObject("PauseExitButton").AddComponent<GUITexture>();
        }
        else
        {
            _pauseExitTex.enabled = true;
        }

        _pauseExitTex.transform.position = new Vector3(0.0f, 0.0f, _pauseExitZIndex);
        _pauseExitTex.transform.localScale = Vector3.zero;

        _pauseExitTex.pixelInset = GetScaledRect(_pauseExitX, _pauseExitY, _pauseExitWidth, _pauseExitHeight);
        _pauseExitTex.texture = PauseWindowExitButton;

        VW_GuiButtonClickReceiver cr = _pauseExitTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!cr)
        {
            cr = _pauseExitTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        cr.Action = VW_Consts.on_pause_exit_click;
    }

    /// <summary>
    /// Hides all three pieces, checking each one because any of them may not exist yet.
    /// </summary>
    void HidePauseWindow()
    {
        if (_pauseBackgroundTex)
        {
            _pauseBackgroundTex.enabled = false;
        }

        if (_pauseContinueTex)
        {
            _pauseContinueTex.enabled = false;
        }

        if (_pauseExitTex)
        {
            _pauseExitTex.enabled = false;
        }
    }

    /// <summary>
    /// Restores timeScale 1 and MenuState None together, so time resumes and Escape can pause
    /// again.
    /// </summary>
    public void on_pause_continue_click(VW_Notification notification)
    {
        HidePauseWindow();

        Time.timeScale = 1;

        MenuState = VW_Consts.MenuStates.None;
    }

    public void on_pause_exit_click(VW_Notification notification)
    {
        HidePauseWindow();

        ShowMainMenuWindow();

        // This is set in the same call that started the slide-in coroutines, which are waiting in
        // WaitForSeconds and would never finish at timeScale 0.
        Time.timeScale = 1;

        MenuState = VW_Consts.MenuStates.Main;

        // Posted last, after the menu is back and time is running, so the rest of the game can end
        // the paused run.
        VW_NotificationCenter.DefaultCenter().PostNotification(this, VW_Consts.on_game_end_pause);
    }

    #endregion

    #region action handlers for score informations

    /// <summary>
    /// The background, continue button and high score always show, while the label and current
    /// score show only for a score of zero or more. A -1 call after a game over leaves those two as
    /// HideScoreWindow left them, disabled.
    /// </summary>
    public void ShowScoreWindow(int score, int highScore)
    {
        ShowScoreBackground();
        ShowScoreContinueButton();
        ShowScoreHighScoreText(highScore);

        if (score >= 0)
        {
            ShowScoreScoreLabel();
            ShowScoreScoreText(score);
        }
    }

    void ShowScoreBackground()
    {
        if (!_scoreBackgroundTex)
        {
            _scoreBackgroundTex = new GameObject("ScoreBackgroundWindow").AddComponent<GUITexture>();
        }
        else
        {
            _scoreBackgroundTex.enabled = true;
        }

        _scoreBackgroundTex.transform.position = new Vector3(0.0f, 0.0f, _scoreBackgroundZIndex);
        _scoreBackgroundTex.transform.localScale = Vector3.zero;

        _scoreBackgroundTex.pixelInset = GetScaledRect(_scoreBackgroundX, _scoreBackgroundY, _scoreBackgroundWidth, _scoreBackgroundHeight);
        _scoreBackgroundTex.texture = ScoreWindowBackground;
    }

    void ShowScoreContinueButton()
    {
        if (!_scoreContinueTex)
        {
            _scoreContinueTex = new GameObject("ScoreContinueButton").AddComponent<GUITexture>();
        }
        else
        {
            _scoreContinueTex.enabled = true;
        }

        _scoreContinueTex.transform.position = new Vector3(0.0f, 0.0f, _scoreContinueZIndex);
        _scoreContinueTex.transform.localScale = Vector3.zero;

        _scoreContinueTex.pixelInset = GetScaledRect(_scoreContinueX, _scoreContinueY, _scoreContinueWidth, _scoreContinueHeight);
        _scoreContinueTex.texture = ScoreWindowContinueButton;

        VW_GuiButtonClickReceiver cr = _scoreContinueTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!cr)
        {
            cr = _scoreContinueTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        cr.Action = VW_Consts.on_score_continue_click;
    }

    void ShowScoreScoreLabel()
    {
        if (!_scoreLableTex)
        {
            _scoreLableTex = new GameObject("ScoreScoreLabel").AddComponent<GUITexture>();
        }
        else
        {
            _scoreLableTex.enabled = true;
        }

        _scoreLableTex.transform.position = new Vector3(0.0f, 0.0f, _scoreLableZIndex);
        _scoreLableTex.transform.localScale = Vector3.zero;

        _scoreLableTex.pixelInset = GetScaledRect(_scoreLableX, _scoreLableY, _scoreLableWidth, _scoreLableHeight);
        _scoreLableTex.texture = ScoreWindowScoreLabel;
    }

    /// <summary>
    /// Sets up the current score text in the loaded font, colour and bold style at design point
    /// (910, 640), then writes the number with ToString.
    /// </summary>
    void ShowScoreScoreText(int score)
    {
        if (!_scoreScoreText)
        {
            _scoreScoreText = new GameObject("ScoreScoreText").AddComponent<GUIText>();
        }
        else
        {
            _scoreScoreText.enabled = true;
        }

        _scoreScoreText.transform.position = new Vector3(0.0f, 0.0f, _scoreScoreZIndex);
        _scoreScoreText.transform.localScale = Vector3.zero;

        _scoreScoreText.pixelOffset = GetScaledVector2(_scoreScoreX, _scoreScoreY);
        _scoreScoreText.font = _font;
        _scoreScoreText.color = _scoreFontColor;
        _scoreScoreText.fontSize = _scoreFontSize;
        _scoreScoreText.fontStyle = FontStyle.Bold;
        _scoreScoreText.alignment = TextAlignment.Left;

        _scoreScoreText.text = score.ToString();
    }

    /// <summary>
    /// Does the same as ShowScoreScoreText for the high score, at design point (910, 440) and also
    /// at the score z value.
    /// </summary>
    void ShowScoreHighScoreText(int highscore)
    {
        if (!_scoreHighScoreText)
        {
            _scoreHighScoreText = new GameObject("ScoreHighscoreScoreText").AddComponent<GUIText>();
        }
        else
        {
            _scoreHighScoreText.enabled = true;
        }

        _scoreHighScoreText.transform.position = new Vector3(0.0f, 0.0f, _scoreScoreZIndex);
        _scoreHighScoreText.transform.localScale = Vector3.zero;

        _scoreHighScoreText.pixelOffset = GetScaledVector2(_scoreHighScoreX, _scoreHighScoreY);
        _scoreHighScoreText.font = _font;
        _scoreHighScoreText.color = _scoreFontColor;
        _scoreHighScoreText.fontSize = _scoreFontSize;
        _scoreHighScoreText.fontStyle = FontStyle.Bold;
        _scoreHighScoreText.alignment = TextAlignment.Left;

        _scoreHighScoreText.text = highscore.ToString();
    }

    /// <summary>
    /// Disables all five widgets, including the label and score text that exist only after a game
    /// over.
    /// </summary>
    void HideScoreWindow()
    {
        if (_scoreBackgroundTex)
        {
            _scoreBackgroundTex.enabled = false;
        }

        if (_scoreContinueTex)
        {
            _scoreContinueTex.enabled = false;
        }

        if (_scoreLableTex)
        {
            _scoreLableTex.enabled = false;
        }

        if (_scoreScoreText)
        {
            _scoreScoreText.enabled = false;
        }

        if (_scoreHighScoreText)
        {
            _scoreHighScoreText.enabled = false;
        }
    }

    /// <summary>
    /// Where continue leads depends on how the window was opened: from the main menu it returns
    /// there, and from a game over it restarts play. In any other state it only hides the window.
    /// </summary>
    public void on_score_continue_click(VW_Notification notification)
    {
        HideScoreWindow();

        if (MenuState == VW_Consts.MenuStates.ScoreMenu)
        {
            ShowMainMenuWindow();

            MenuState = VW_Consts.MenuStates.Main;
        }
        else if (MenuState == VW_Consts.MenuStates.ScoreInGame)
        {
            MenuState = VW_Consts.MenuStates.None;

            // on_game_dead leaves timeScale alone, so this makes sure time runs at normal speed
            // for the new run.
            Time.timeScale = 1;

            // This is the same reset that on_start_click posts, so a new run starts straight from
            // the score window without passing the main menu.
            VW_NotificationCenter.DefaultCenter().PostNotification(this, VW_Consts.on_game_reset);
        }
    }

    /// <summary>
    /// Runs on game over: it reads the current and high score from the score manager, shows both,
    /// and marks the window as in-game so that continue restarts play.
    /// </summary>
    public void on_game_dead(VW_Notification notification)
    {
        ShowScoreWindow(scoreManager.GetScore(), scoreManager.GetHighScore());

        MenuState = VW_Consts.MenuStates.ScoreInGame;
    }

    #endregion

    #region action handlers for credit informations

    /// <summary>
    /// Opened from the main menu on top of its inert buttons.
    /// </summary>
    public void ShowCreditsWindow()
    {
        ShowCreditsWindowBackground();
        ShowCreditsWindowContinueButton();
    }

    private void ShowCreditsWindowBackground()
    {
        if (!_creditsBackgroundTex)
        {
            _creditsBackgroundTex = new GameObject("CreditsBackgroundWindow").AddComponent<GUITexture>();
        }
        else
        {
            _creditsBackgroundTex.enabled = true;
        }

        _creditsBackgroundTex.transform.position = new Vector3(0.0f, 0.0f, _creditsBackgroundZIndex);
        _creditsBackgroundTex.transform.localScale = Vector3.zero;

        _creditsBackgroundTex.pixelInset = GetScaledRect(_creditsBackgroundX, _creditsBackgroundY, _creditsBackgroundWidth, _creditsBackgroundHeight);
        _creditsBackgroundTex.texture = CreditsWindowBackground;
    }

    private void ShowCreditsWindowContinueButton()
    {
        if (!_creditsContinueTex)
        {
            _creditsContinueTex = new GameObject("CreditsContinueButton").AddComponent<GUITexture>();
        }
        else
        {
            _creditsContinueTex.enabled = true;
        }

        _creditsContinueTex.transform.position = new Vector3(0.0f, 0.0f, _creditsContinueZIndex);
        _creditsContinueTex.transform.localScale = Vector3.zero;

        _creditsContinueTex.pixelInset = GetScaledRect(_creditsContinueX, _creditsContinueY, _creditsContinueWidth, _creditsContinueHeight);
        _creditsContinueTex.texture = CreditsWindowContinueButton;

        VW_GuiButtonClickReceiver cr = _creditsContinueTex.gameObject.GetComponent<VW_GuiButtonClickReceiver>();
        if (!cr)
        {
            cr = _creditsContinueTex.gameObject.AddComponent<VW_GuiButtonClickReceiver>();
        }

        cr.Action = VW_Consts.on_credits_continue_click;
    }

    /// <summary>
    /// Uses both fields without checks, so it expects ShowCreditsWindow to have run first, as it
    /// does on the only path that reaches it here.
    /// </summary>
    public void HideCreditsWindow()
    {
        _creditsBackgroundTex.enabled = false;
        _creditsContinueTex.enabled = false;
    }

    public void on_credits_continue_click(VW_Notification notification)
    {
        HideCreditsWindow();

        // This reruns the slide-ins, moving the still-visible buttons back to the right edge and
        // restoring the Actions that DisableMainMenuWindow cleared.
        ShowMainMenuWindow();

        MenuState = VW_Consts.MenuStates.Main;
    }

    #endregion

    #region action handlers for notification informations

    /// <summary>
    /// Shows the start-up hint text, creating it on first use and reusing it after that. Unlike the
    /// score texts, it has no font assigned.
    /// </summary>
    private void ShowNotification()
    {
        if (!_notificationText)
        {
            _notificationText = new GameObject("NotificationText").AddComponent<GUIText>();
        }
        else
        {
            _notificationText.enabled = true;
        }

        _notificationText.transform.position = new Vector3(0.0f, 0.0f, _notificationZIndex);
        _notificationText.transform.localScale = Vector3.zero;

        _notificationText.pixelOffset = GetScaledVector2(_notificationX, _notificationY);
        _notificationText.color = _notificationFontColor;
        _notificationText.fontSize = _notificationFontSize;
        _notificationText.alignment = TextAlignment.Center;
        _notificationText.anchor = TextAnchor.MiddleCenter;

        // The message is a fixed constant from VW_Consts.
        _notificationText.text = VW_Consts.ui_startingup_notification_pc;
    }

    /// <summary>
    /// The field check means a call before ShowNotification has created the text does nothing.
    /// </summary>
    private void HideNotification()
    {
        if (_notificationText)
        {
            _notificationText.enabled = false;
        }
    }

    /// <summary>
    /// Shows the hint, waits delay seconds of scaled time, then hides it. At timeScale 0 the hide
    /// waits until time resumes.
    /// </summary>
    private IEnumerator ShowStartUpNotification(float delay)
    {
        ShowNotification();

        yield return new WaitForSeconds(delay);

        HideNotification();
    }

    // if the game welcome event is fired, show a notification text for showing user
    // some informations about game controls.
    public void on_game_startup(VW_Notification notification)
    {
        // The hint stays up for 2 seconds of scaled time.
        StartCoroutine(ShowStartUpNotification(2.0f));
    }

    #endregion
}

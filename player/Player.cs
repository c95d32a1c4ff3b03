// The player does the engine's part for the game's one scene: it builds the scene in code, with the
// links an inspector would hold, runs frames and takes typed commands (show, click, hover, wait,
// answer). Art is blank: named placeholder sprites and silent audio sources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Fixed frame length in seconds. Every frame the player runs, including each frame of a wait,
    /// advances time by one thirtieth of a second.
    /// </summary>
    public const float step = 1f / 30;
    public GameManager game;
    /// <summary>
    /// Created with the Player, before the constructor body runs. Every object hangs under it, so
    /// paths start with "Scene/", and only objects under its Canvas child count as on screen for
    /// show and pointer.
    /// </summary>
    readonly GameObject root = new GameObject("Scene");

    /// <summary>
    /// Builds the scene under an inactive root, then activates it (Awake) and runs the first frame
    /// (Start).
    /// </summary>
    public Player()
    {
        // When GAME_SEED is set, it seeds Unity's random generator so that runs repeat. int.Parse
        // throws on a value that is not an integer, and then the Player is not built.
        string seed = Environment.GetEnvironmentVariable("GAME_SEED");
        if (!string.IsNullOrEmpty(seed)) UnityEngine.Random.InitState(int.Parse(seed));
        // Building under an inactive root lets every link be assigned before any component wakes.
        // Activating the root afterwards triggers the Awake calls with the scene already complete.
        root.SetActive(false);
        build();
        root.SetActive(true);
        EngineLoop.frame(step);
    }

    /// <summary>
    /// Places the new object at an anchored position relative to the given parent. The cast treats
    /// its transform as a RectTransform.
    /// </summary>
    static GameObject make(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        ((RectTransform)g.transform).anchoredPosition = new Vector2(x, y);
        return g;
    }

    static Image image(GameObject g)
    {
        return g.AddComponent<Image>();
    }

    /// <summary>
    /// Stretched over its parent with a raycast-target Image, so it covers what was drawn before.
    /// </summary>
    static GameObject overlay(string name, Transform parent, bool active = true)
    {
        GameObject g = make(name, parent);
        RectTransform rt = (RectTransform)g.transform;
        // Anchors from 0,0 to 1,1 are the exact shape isOverlay checks for, together with an
        // enabled raycast-target Image. The transition and blocking panels pass active false and
        // start hidden.
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1);
        image(g);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each button gets an Image, a Button wired to the action, an Animator and a ButtonAnimation.
    /// show() marks any object with a Button as clickable or not.
    /// </summary>
    static Button button(string name, Transform parent, UnityAction action, float x = 0, float y = 0)
    {
        GameObject g = make(name, parent, x, y);
        image(g);
        Button b = g.AddComponent<Button>();
        g.AddComponent<Animator>();
        g.AddComponent<ButtonAnimation>();
        b.onClick.AddListener(action);
        return b;
    }

    static TextMeshProUGUI text(string name, Transform parent)
    {
        return make(name, parent).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Each name must equal a public field of TextsManager: Type.GetField returns null for any
    /// other name, and SetValue on that null throws, so names are given exactly as the fields are
    /// spelled. Needs game.textsManager to be set, which happens before the first call.
    /// </summary>
    void texts(Transform parent, params string[] names)
    {
        foreach (var name in names)
            typeof(TextsManager).GetField(name).SetValue(game.textsManager, text(name, parent));
    }

    void build()
    {
        GameObject managers = make("Managers", root.transform);
        // Every manager sits on the one Managers object and is also stored in its GameManager
        // field, which is how GameManager reaches the others.
        game = managers.AddComponent<GameManager>();
        PanelsManager panels = game.panelsManager = managers.AddComponent<PanelsManager>();
        SetManager sets = game.setManager = managers.AddComponent<SetManager>();
        BoxManager boxes = game.boxManager = managers.AddComponent<BoxManager>();
        ScoreManager score = game.scoreManager = managers.AddComponent<ScoreManager>();
        ProgressBarManager bar = game.progressBarManager = managers.AddComponent<ProgressBarManager>();
        SpriteProvider sprites = game.spriteProvider = managers.AddComponent<SpriteProvider>();
        SettingsManager settings = game.settingsManager = managers.AddComponent<SettingsManager>();
        game.textsManager = managers.AddComponent<TextsManager>();
        RateUsManager rate = game.rateUsManager = managers.AddComponent<RateUsManager>();
        PurchaseManager purchase = game.purchaseManager = managers.AddComponent<PurchaseManager>();
        AdsManager ads = game.adsManager = managers.AddComponent<AdsManager>();
        Transitioner transitioner = game.transitioner = managers.AddComponent<Transitioner>();
        TutorialManager tutorial = game.tutorialManager = managers.AddComponent<TutorialManager>();
        AudioManager audio = game.audioManager = managers.AddComponent<AudioManager>();
        // Every public AudioSource field of AudioManager gets its own child object named after the
        // field, so a new field of that type needs no change here.
        foreach (var f in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(audio, make(f.Name, managers.transform).AddComponent<AudioSource>());
        // menuMusic has to be one of those fields; it is the only source set to loop.
        audio.menuMusic.loop = true;

        // These are the cross-links an inspector would hold. They must all be in place before the
        // root is activated at the end of the constructor.
        panels.gameManager = boxes.gameManager = sets.gameManager = sprites.gameManager = rate.gameManager = game;
        boxes.spriteProvider = sets.spriteProvider = sprites;
        sets.boxManager = boxes;
        // The selection list starts empty rather than null.
        sets.selectedItems = new List<Item>();
        score.textManager = game.textsManager;
        // Sprite groups 2 to 17, sixteen in all, each get four sprites named item{g}-{i}, so group
        // 5 gets item5-0 to item5-3. A field from group2 to group17 must exist on SpriteProvider
        // for each g.
        for (int g = 2; g <= 17; g++)
        {
            var group = Enumerable.Range(0, 4).Select(i => new Sprite("item" + g + "-" + i)).ToList();
            typeof(SpriteProvider).GetField("group" + g).SetValue(sprites, group);
        }
        sprites.emptyItemSprite = new Sprite("emptyItem");
        sprites.emptyBoxSprite = new Sprite("emptyBox");

        // The panels below are made in the order they are drawn. A panel made later covers the
        // earlier ones while it is active, which is what covered() relies on.
        Transform canvas = make("Canvas", root.transform).transform;

        // Menu
        GameObject menu = panels.menuPanel = overlay("MenuPanel", canvas);
        // The play button uses an AnimatedButton instead of a Button, so show() reads that
        // component's interactable flag for it.
        GameObject play = make("PlayButton", menu.transform, 0, 100);
        image(play);
        play.AddComponent<Animator>();
        play.AddComponent<AnimatedButton>().onClick.AddListener(game.playButtonAction);
        button("SettingsButton", menu.transform, game.settingsButtonAction, -100, -100);
        button("AboutButton", menu.transform, game.aboutButtonAction, 100, -100);
        // The button's object is kept so that AdsManager can remove it, and its label is made as a
        // child of it.
        ads.addsButton = button("RemoveAdsButton", menu.transform, purchase.purchaseRemoveAds, 0, -200).gameObject;
        texts(ads.addsButton.transform, "textRemoveAds");

        // Game
        GameObject gamePanel = panels.gamePanel = overlay("GamePanel", canvas);
        texts(gamePanel.transform, "textScoreNumber");
        // ScoreManager receives the object of the score text that texts has just stored on
        // TextsManager.
        score.scoreTextGameObject = game.textsManager.textScoreNumber.gameObject;
        // A 400 by 20 bar above the sets; show() prints its x position.
        GameObject timeBar = make("TimeBar", gamePanel.transform, 0, 300);
        ((RectTransform)timeBar.transform).sizeDelta = new Vector2(400, 20);
        bar.progressBarRT = (RectTransform)timeBar.transform;
        bar.progressBarImage = image(timeBar);
        bar.progressBarImage.color = new Color(0.3f, 0.8f, 0.3f);
        button("PauseButton", gamePanel.transform, game.pauseButtonAction, 200, 350);
        // Six sets stand in a row 200 apart, at x 0, 200 and so on up to 1000 within the Sets row.
        // Each holds three items at x -60, 0 and 60, and show() prints each set's x.
        Transform row = make("Sets", gamePanel.transform, 0, 150).transform;
        sets.sets = new Set[6];
        for (int s = 0; s < 6; s++)
        {
            GameObject setObject = make("Set" + s, row, s * 200);
            ((RectTransform)setObject.transform).sizeDelta = new Vector2(200, 100);
            Set set = sets.sets[s] = setObject.AddComponent<Set>();
            set.setManager = sets;
            set.item1 = item("Item1", setObject.transform, sets, -60);
            set.item2 = item("Item2", setObject.transform, sets, 0);
            set.item3 = item("Item3", setObject.transform, sets, 60);
        }
        // Four boxes along the bottom at x -300, -100, 100 and 300, all at y -150.
        boxes.boxes = new Box[4];
        for (int b = 0; b < 4; b++)
            boxes.boxes[b] = box("Box" + b, gamePanel.transform, boxes, -300 + b * 200);

        // Tutorial, over the game panel; its clicks go through to the items
        GameObject tutorialPanel = panels.tutorialPanel = overlay("TutorialPanel", canvas);
        // Turning off raycastTarget is what makes isOverlay reject this panel, so covered() lets
        // the game panel's items through.
        tutorialPanel.GetComponent<Image>().raycastTarget = false;
        texts(tutorialPanel.transform, "textTutorialTitle", "textTurorialTipOne", "textTurorialTipTwo", "Tutorial_tipThree", "Tutorial_tipFour");
        // The animation object is a plain Image, and the OK button calls tutorialOkButtonAction.
        tutorial.tutorialAnimationObject = make("TutorialAnimation", tutorialPanel.transform);
        image(tutorial.tutorialAnimationObject);
        tutorial.tutorialOkButton = button("TutorialOkButton", tutorialPanel.transform, game.tutorialOkButtonAction, 0, -300).gameObject;

        // Pause
        GameObject pause = panels.pausePanel = overlay("PausePanel", canvas);
        texts(pause.transform, "Pause_title", "Pause_text");
        button("ResumeButton", pause.transform, game.resumeButtonAction, 0, -100);
        button("PauseHomeButton", pause.transform, game.homeButtonAction, 0, -200);

        // Game over
        GameObject gameOver = panels.gameOverPanel = overlay("GameOverPanel", canvas);
        gameOver.AddComponent<Animator>();
        // The popup gets the panel's own Image as its background and a Slider child that holds the
        // texts and both buttons. Replay reuses the menu's play action.
        PanelPopup popup = panels.gameOverPanelPopup = gameOver.AddComponent<PanelPopup>();
        popup.background = gameOver.GetComponent<Image>();
        popup.sliderObject = (RectTransform)make("Slider", gameOver.transform).transform;
        texts(popup.sliderObject, "GameOverPanel_Timeup", "textBest", "textGameOverBestScore", "textScore", "textGameOverScore");
        button("ReplayButton", popup.sliderObject, game.playButtonAction, -100, -200);
        button("GameOverHomeButton", popup.sliderObject, game.homeButtonAction, 100, -200);

        // Rate, over the game over
        GameObject ratePanel = panels.ratePanel = overlay("RatePanel", canvas);
        rate.panelRating = make("PanelRating", ratePanel.transform);
        texts(rate.panelRating.transform, "textPleaseRateTitle", "textPleaseRate", "textTapStarsTip");
        // Five stars stand at x -200 to 200. Each lambda reads the star variable of its own
        // iteration when clicked, and that variable is set just after the button exists, before
        // any click can happen. So star.onTap reaches the RateStar made here, whose starValue is i
        // + 1.
        rate.stars = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            RateStar star = null;
            rate.stars[i] = button("Star" + (i + 1), rate.panelRating.transform, () => star.onTap(), -200 + i * 100);
            star = rate.stars[i].gameObject.AddComponent<RateStar>();
            star.rateUsManager = rate;
            star.starValue = i + 1;
        }
        rate.rateButton = button("RateButton", rate.panelRating.transform, rate.rateAction, 0, -150);
        texts(rate.rateButton.transform, "textRate");
        rate.panelThanks = make("PanelThanks", ratePanel.transform);
        texts(rate.panelThanks.transform, "textThanksForRating");
        button("RateBackButton", ratePanel.transform, rate.goBackAction, -100, -300);
        button("RateCloseButton", ratePanel.transform, panels.ratePanelCloseState, 200, 300);

        // Settings
        GameObject settingsPanel = panels.settingsPanel = overlay("SettingsPanel", canvas);
        texts(settingsPanel.transform, "textSettingsTitle", "SettingsPanel_Audio", "SettingsPanel_language", "SettingsPanel_Restore", "SettingsPanel_Help");
        // The sound button holds two child images, SoundOn and SoundOff, which are handed to
        // SettingsManager.
        Button sound = button("SoundButton", settingsPanel.transform, () => settings.toggleAllSound(), 0, 200);
        settings.soundOn = image(make("SoundOn", sound.transform));
        settings.soundOff = image(make("SoundOff", sound.transform));
        // Each language button passes its locale name to languageButtonAction.
        settings.englishButton = button("EnglishButton", settingsPanel.transform, () => game.languageButtonAction("English"), -150, 100);
        settings.spanishButton = button("SpanishButton", settingsPanel.transform, () => game.languageButtonAction("Spanish"), -50, 100);
        settings.portugueseButton = button("PortugueseButton", settingsPanel.transform, () => game.languageButtonAction("Portuguese"), 50, 100);
        settings.polishButton = button("PolishButton", settingsPanel.transform, () => game.languageButtonAction("Polish"), 150, 100);
        // The button is made first, and its label text becomes its child.
        texts(button("ResetButton", settingsPanel.transform, game.resetButtonAction, 0, 0).transform, "textResetGame");
        texts(button("RestoreButton", settingsPanel.transform, purchase.restorePurchases, 0, -100).transform, "textRestorePurchases");
        texts(button("HowToPlayButton", settingsPanel.transform, game.howToPlayButtonAction, 0, -200).transform, "SettingsPanel_HowToPlay");
        button("SettingsCloseButton", settingsPanel.transform, game.closeButtonAction, 200, 300);

        // About
        GameObject about = panels.aboutPanel = overlay("AboutPanel", canvas);
        texts(about.transform, "AboutPanel_Title", "textDevelopBy", "originalIdeaFrom", "AboutPanel_Version");
        button("AboutCloseButton", about.transform, game.closeButtonAction, 200, 300);

        // Starts inactive and black; from here on Transitioner owns it.
        transitioner.transitionPanel = overlay("TransitionPanel", canvas, false);
        transitioner.transitionPanel.GetComponent<Image>().color = new Color(0, 0, 0);

        // Prefabs stay out of the drawn scene
        GameObject prefabs = make("Prefabs", root.transform);
        prefabs.SetActive(false);
        GameObject fader = make("TextFader", prefabs.transform);
        game.textFaderPrefab = fader.AddComponent<TextFader>();
        game.textFaderPrefab.rectTransform = (RectTransform)fader.transform;
        game.textFaderPrefab.text = fader.AddComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// As with the stars, the lambda reads item only when tapped, after the Item component has been
    /// added. The Outline starts disabled, and show() prints selected once it is enabled.
    /// </summary>
    Item item(string name, Transform set, SetManager sets, float x)
    {
        Item item = null;
        GameObject g = button(name, set, () => item.onTap(), x).gameObject;
        g.AddComponent<Shadow>();
        g.AddComponent<Outline>().enabled = false;
        item = g.AddComponent<Item>();
        item.setManager = sets;
        return item;
    }

    /// <summary>
    /// The box button sits at y -150 with twelve miniboxes in a 4 by 3 grid. Column i % 4 gives x
    /// -45, -15, 15 or 45 and row i / 4 gives y 45, 15 or -15, so MiniBox5 sits at (-15, 15).
    /// </summary>
    Box box(string name, Transform parent, BoxManager boxes, float x)
    {
        Box box = null;
        Button b = button(name, parent, () => box.onTap(), x, -150);
        box = b.gameObject.AddComponent<Box>();
        box.boxButton = b;
        box.boxManager = boxes;
        box.miniboxes = new MiniBox[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject mini = make("MiniBox" + i, box.transform, -45 + i % 4 * 30, 45 - i / 4 * 30);
            image(mini);
            box.miniboxes[i] = mini.AddComponent<MiniBox>();
        }
        // The blocking panel is a stretched overlay under the box, made after it. Once it is
        // active, covered() reports this box as covered because the panel's parent is the box
        // itself, while the other boxes stay clickable.
        box.blockingPanel = overlay("BlockingPanel", box.transform, false);
        return box;
    }

    /// <summary>
    /// Runs one typed command and returns what it prints. An exception is logged as an error, as
    /// the engine does, and the player goes on.
    /// </summary>
    public string command(string line)
    {
        // Splits into at most two parts, the command word and the rest: "click PlayButton" gives
        // click and PlayButton. A blank line gives one empty word and prints nothing.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "":
                    return "";
                case "show":
                    return show();
                case "click":
                case "hover":
                    return pointer(arg, words[0] == "click");
                case "wait":
                    float seconds;
                    // Parsed with the invariant culture, so 0.5 reads the same under any locale. A
                    // value that does not parse breaks out to the unknown command reply.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) break;
                    // Runs the whole number of frames nearest to the time: wait 1 runs 30 frames
                    // and wait 0.5 runs 15. A zero or negative time runs none.
                    for (int i = 0; i < Math.Round(seconds / step); i++) EngineLoop.frame(step);
                    return "";
                case "answer":
                    MNDialogResult result;
                    if (MNPopup.current == null) return "no popup is open\n";
                    // Matched without regard to case, so yes and YES both work; any other word
                    // falls through to the unknown command reply.
                    if (!Enum.TryParse(arg, true, out result)) break;
                    MNPopup.current.answer(result);
                    return "";
            }
        }
        catch (Exception e)
        {
            // This also catches exceptions thrown by game code during the frames of a wait or
            // inside the handlers of a click.
            Debug.LogError(e.ToString());
            return "";
        }
        // Reached only by break, either for an unknown word or for an argument that does not
        // parse.
        return "unknown command: " + line + "\n";
    }

    /// <summary>
    /// A tap (pointer down, then click) or the pointer entering, delivered as the event system
    /// would: only when nothing covers the object.
    /// </summary>
    string pointer(string name, bool click)
    {
        GameObject target = GameObject.Find(name);
        // Objects outside Scene/Canvas/, such as the managers and the prefabs, are treated as
        // absent.
        if (target == null || !EngineLoop.path(target).StartsWith("Scene/Canvas/")) return "no object " + name + " on screen\n";
        if (covered(target)) return name + " is covered\n";
        // Handlers are called on the target's own components only, not on its parents. A hover
        // sends just pointer enter, while a click sends pointer down and then click.
        var data = new PointerEventData();
        if (!click)
        {
            foreach (var h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
            return "";
        }
        foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        return "";
    }

    /// <summary>
    /// Covered by an active overlay drawn after it, over the object itself or one of its ancestors.
    /// </summary>
    static bool covered(GameObject target)
    {
        // drawn holds the active objects in drawing order, and under holds the target with all its
        // ancestors. An overlay counts if it comes later and its parent is one of these, so the
        // active PausePanel, a child of Canvas, covers every game panel button. A target that is
        // not active has index -1, and then every active object is checked.
        List<GameObject> drawn = EngineLoop.all().Where(g => g.activeInHierarchy).ToList();
        var under = new List<Transform>();
        for (Transform t = target.transform; t != null; t = t.parent) under.Add(t);
        return drawn.Skip(drawn.IndexOf(target) + 1).Any(g => isOverlay(g) && under.Contains(g.transform.parent));
    }

    static bool isOverlay(GameObject g)
    {
        // An overlay needs exactly full-stretch anchors plus an enabled Image that takes raycasts.
        RectTransform rt = (RectTransform)g.transform;
        Image i = g.GetComponent<Image>();
        return i != null && i.enabled && i.raycastTarget && rt.anchorMin.x == 0 && rt.anchorMin.y == 0 && rt.anchorMax.x == 1 && rt.anchorMax.y == 1;
    }

    /// <summary>
    /// Each active object of the canvas in drawing order, then the native popup if one is open.
    /// </summary>
    string show()
    {
        var sb = new StringBuilder();
        // Inactive objects and objects off the canvas are left out, as is any object whose Graphic
        // is disabled. The rest are listed by their path below the canvas.
        foreach (var g in EngineLoop.all().Where(g => g.activeInHierarchy && EngineLoop.path(g).StartsWith("Scene/Canvas/")))
        {
            Graphic graphic = g.GetComponent<Graphic>();
            if (graphic != null && !graphic.enabled) continue;
            sb.Append(EngineLoop.path(g).Substring("Scene/Canvas/".Length));
            TextMeshProUGUI label = g.GetComponent<TextMeshProUGUI>();
            if (label != null) sb.Append(" \"" + label.text + "\"");
            Image image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) sb.Append(" sprite " + image.sprite.name);
            Button button = g.GetComponent<Button>();
            // The shown alpha multiplies the graphic's colour alpha by the button's normal colour
            // alpha, counting 1 for a missing component. So 0.5 times 1 prints alpha 0.5, 0.333
            // prints 0.33, and fully opaque objects print no alpha.
            float alpha = (graphic != null ? graphic.color.a : 1) * (button != null ? button.colors.normalColor.a : 1);
            if (alpha < 1) sb.Append(" alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture));
            // Only the sets and the time bar print their x, rounded to a whole number.
            if (g.GetComponent<Set>() != null || g.name == "TimeBar")
                sb.Append(" x " + ((RectTransform)g.transform).anchoredPosition.x.ToString("0", CultureInfo.InvariantCulture));
            Outline outline = g.GetComponent<Outline>();
            if (outline != null && outline.enabled) sb.Append(" selected");
            AnimatedButton animated = g.GetComponent<AnimatedButton>();
            // Clickable needs both an interactable component and no covering overlay. When an
            // object has both components, the Button's flag is the one used.
            if (button != null || animated != null)
                sb.Append((button != null ? button.interactable : animated.interactable) && !covered(g) ? " [clickable]" : " [not clickable]");
            sb.Append("\n");
        }
        // An open native popup is listed last, with its title, its message and its choices joined
        // by slashes.
        if (MNPopup.current != null)
            sb.Append("popup: " + MNPopup.current.title + ": " + MNPopup.current.message + " [" + string.Join(" / ", MNPopup.current.choices) + "]\n");
        return sb.ToString();
    }
}

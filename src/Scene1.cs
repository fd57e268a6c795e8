/*
 * Runs one play session of a scrolling scene. It builds rows of numbered boxes on the moving
 * background bg1, recycles them at the end of every scroll, and shows the pause, end and
 * challenge-reward screens. Start resets the shared state and then either shows the menu or calls
 * bgmove. bgmove, posfun and animationstart then repeat through the iTween callback resetloop, and
 * each call sends control to the next. Every box is reached only through its name, CreateBox0 to
 * CreateBox26, using GameObject.Find. State is shared through static fields and the flags on the
 * GameManager singleton. Update moves three groups sideways, while destroyship, timerstart and the
 * button handlers end the run or reload scene 0.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Scene1 : MonoBehaviour
{
    /// <summary>
    /// Spawn points indexed by box number: Positions[i] is used for CreateBox i, so the array needs
    /// at least 27 entries (0 to 26). In passes after the first, slots 0 to 8 receive the copies
    /// carried down from the upper row.
    /// </summary>
    public Vector3[] Positions;
    /// <summary>
    /// Template copied for every box. Each copy is renamed CreateBox plus its slot number and
    /// parented to bg1, and every later lookup, move or hide goes through that name, so two objects
    /// with the same name would confuse all of them.
    /// </summary>
    public GameObject Box;
    GameObject CreateBox;
    /// <summary>
    /// Number of bgmove calls this session. A value of 1 means the first pass, which builds all 27
    /// boxes. A value of 2 or more takes the recycling branch. counter % 3 and counter % 2 also
    /// decide which power-ups appear.
    /// </summary>
    int counter;
    /// <summary>
    /// Assigned in Start only when it tests null. Unity's overloaded == reports a destroyed
    /// component as null, so after a scene reload the new Scene1 replaces the stale reference.
    /// </summary>
    public static Scene1 instance;
    public static Text score;
    /// <summary>
    /// Chooses the health band for rows 9 to 17 in bgmove. It is zeroed in Start and otherwise
    /// changed outside this class.
    /// </summary>
    public static int score_counter;
    /// <summary>
    /// Counts toward the next praise text. Update compares it with AmazingValue and sets it back to
    /// 0 each time it gets there.
    /// </summary>
    public static int CountScore;
    /// <summary>
    /// The text mesh named "text". bgmove writes a number into it just before each Instantiate of
    /// Box, and every branch keeps that write-then-copy order.
    /// </summary>
    public static tk2dTextMesh boxhealth;
    /// <summary>
    /// Health for slots 0 to 17 on the first pass. Random.Range on ints excludes the upper bound,
    /// so Range(2, 3) always gives 2.
    /// </summary>
    public static int health_value;

	/// <summary>
	/// Power-up copies made in bgmove and parented to bg1. resetloop destroys whichever still exist
	/// before the next pass.
	/// </summary>
	GameObject shield,power;
    public static Text coinsText;
    /// <summary>
    /// Loaded from the "coins" pref in Start and shown in coinsText.
    /// </summary>
    public static int coins_counter;
    /// <summary>
    /// Speed handed to iTween for the bg1 scroll to local y -25.5. A larger value ends each pass
    /// sooner, which also makes boxes and power-ups recycle sooner.
    /// </summary>
    public float speed=1F;
    /// <summary>
    /// Counts posfun calls. The first call places the upper row fresh. Every later call also
    /// carries the previous pass's x positions and hidden boxes down into slots 0 to 8.
    /// </summary>
    int poscheck;
    bool test;
    /// <summary>
    /// Health numbers of boxes 18 to 26. They are kept so that the copy made next pass in slot 0 to
    /// 8 shows the same number as the box it continues: value18 goes to slot 0 and value26 to slot
    /// 8.
    /// </summary>
    public static int value18, value19, value20, value21, value22, value23, value24, value25, value26;


    public GameObject Menu;
    public GameObject Gameplay;

    public Sprite[] charMove1;
    public Sprite[] charMove2;
    public Sprite[] charMove3;
    public Sprite[] charMove4;
  
    public SpriteRenderer team;
    public SpriteRenderer bg, bg1, bg2, bg3, bg4;
    public Sprite[] teams;
    public Sprite[] bgs;


    public GameObject FbPanel;
    public static int gameOverCounter;

    int soundcounter;


    /// <summary>
    /// x positions rolled for the upper leaders CreateBox18, 21 and 24. The next posfun call reuses
    /// them for CreateBox0, 3 and 6, so each carried-down group stays at the same x.
    /// </summary>
    float random0, random3, random6;
    /// <summary>
    /// Numbers of the boxes hidden in a pass. posfun sets falseobj1 to 22 or 23 and falseobj4 to
    /// 24, 25 or 26. animationstart sets falseobj2 and falseobj3 to 10 or 11 and falseobj5 to 16 or
    /// 17, with a possible re-roll of falseobj3.
    /// </summary>
    int falseobj1, falseobj2, falseobj3, falseobj4, falseobj5;
    /// <summary>
    /// Counts animationstart runs. On odd counts the group led by CreateBox12 is moved out of play.
    /// </summary>
    int randomcounter;

    /// <summary>
    /// Per-frame sideways speeds of the groups led by CreateBox9, 12 and 15. They are re-rolled in
    /// every Update.
    /// </summary>
    float speed1, speed2, speed3, speed4;
    public GameObject amazingText,fieryText,awesomeText,greatText,superText,brilliantText;
    /// <summary>
    /// AmazingValue is the CountScore threshold for a praise text. TextRandom picks which of the
    /// six texts AmazingText shows.
    /// </summary>
    int AmazingValue, TextRandom;

    /// <summary>
    /// Once-per-pass spawn flags. powerobj guards the shield copy and shieldobj guards the power
    /// copy. resetloop clears both.
    /// </summary>
    bool powerobj, shieldobj;

    public static int playerhealth_counter;
    public static tk2dTextMesh playerhealth;

    float checkpos18;

    int getBgId;

    /// <summary>
    /// Indexed 0 to 17. Start activates only entry charselection - 1 and deactivates the other
    /// seventeen.
    /// </summary>
    public GameObject[] Array_characters;
    /// <summary>
    /// Seconds elapsed in a challenge, raised by timerstart once per scaled second.
    /// </summary>
    public int timer;

    public Sprite[] backgrounds;
    public Sprite[] rewardpopup;
    /// <summary>
    /// Parked at x 10000 in Start and brought to (0, -0.111, 8) when a challenge is won.
    /// </summary>
    public GameObject rewardpopupshow;

    public GameObject fire1;
    public GameObject fire2;
    public GameObject fire3;

    /// <summary>
    /// Filled in Start with every active object tagged "coins", only when a challenge is running.
    /// </summary>
    public GameObject[] coinhide;

    void Start()
    {
        // Moves the reward popup far off-screen so that it is out of view until timerstart shows
        // it on a win.
        rewardpopupshow.transform.localPosition = (new Vector2(10000, -0.1110001f));
        timer = 0;
        // The challenge countdown starts first. It waits with WaitForSeconds, which uses scaled
        // time, so a pause (timeScale 0) also stops it.
        if (GameManager.Instance.challenges_start)
        {
            StartCoroutine(timerstart());
        }
        // Static fields keep their values across a scene reload, so each counter is zeroed here
        // for the new session. gameOverCounter is deliberately not among them.
        counter = 0;
        score_counter = 0;
        health_value = 0;
        coins_counter = 0;
        CountScore = 0;
        AmazingValue = 50;
        powerobj = false;
        shieldobj = false;
        playerhealth_counter = 0;

        getBgId = 0;
        // A missing key yields 0, the first background. The id indexes bgs for all five renderers,
        // so it must be below bgs.Length.
        getBgId = PlayerPrefs.GetInt("backGround");

        if (instance == null)
        {
            instance = this;
        }

       

        bg.sprite = bgs[getBgId];
        bg1.sprite = bgs[getBgId];
        bg2.sprite = bgs[getBgId];
        bg3.sprite = bgs[getBgId];
        bg4.sprite = bgs[getBgId];



        #region set_team_according_to_selection
        // Team N (1 to 18) gets teams[N-1] only when both countryselect equals N and the pref
        // isTeamN is 1. For example, countryselect 5 with isTeam5 = 1 shows teams[4]. In every
        // other case team keeps the sprite it already has.
        if (MenuScript.countryselect == 1 && PlayerPrefs.GetInt("isTeam1") == 1)
        {
            team.sprite = teams[0];
        }
        if (MenuScript.countryselect == 2 && PlayerPrefs.GetInt("isTeam2") == 1)
        {
            team.sprite = teams[1];
        }
        if (MenuScript.countryselect == 3 && PlayerPrefs.GetInt("isTeam3") == 1)
        {
            team.sprite = teams[2];
        }
        if (MenuScript.countryselect == 4 && PlayerPrefs.GetInt("isTeam4") == 1)
        {
            team.sprite = teams[3];
        }
        if (MenuScript.countryselect == 5 && PlayerPrefs.GetInt("isTeam5") == 1)
        {
            team.sprite = teams[4];
        }
        if (MenuScript.countryselect == 6 && PlayerPrefs.GetInt("isTeam6") == 1)
        {
            team.sprite = teams[5];
        }
        if (MenuScript.countryselect == 7 && PlayerPrefs.GetInt("isTeam7") == 1)
        {
            team.sprite = teams[6];
        }
        if (MenuScript.countryselect == 8 && PlayerPrefs.GetInt("isTeam8") == 1)
        {
            team.sprite = teams[7];
        }
        if (MenuScript.countryselect == 9 && PlayerPrefs.GetInt("isTeam9") == 1)
        {
            team.sprite = teams[8];
        }
        if (MenuScript.countryselect == 10 && PlayerPrefs.GetInt("isTeam10") == 1)
        {
            team.sprite = teams[9];
        }
        if (MenuScript.countryselect == 11 && PlayerPrefs.GetInt("isTeam11") == 1)
        {
            team.sprite = teams[10];
        }
        if (MenuScript.countryselect == 12 && PlayerPrefs.GetInt("isTeam12") == 1)
        {
            team.sprite = teams[11];
        }
        if (MenuScript.countryselect == 13 && PlayerPrefs.GetInt("isTeam13") == 1)
        {
            team.sprite = teams[12];
        }
        if (MenuScript.countryselect == 14 && PlayerPrefs.GetInt("isTeam14") == 1)
        {
            team.sprite = teams[13];
        }
        if (MenuScript.countryselect == 15 && PlayerPrefs.GetInt("isTeam15") == 1)
        {
            team.sprite = teams[14];
        }
        if (MenuScript.countryselect == 16 && PlayerPrefs.GetInt("isTeam16") == 1)
        {
            team.sprite = teams[15];
        }
        if (MenuScript.countryselect == 17 && PlayerPrefs.GetInt("isTeam17") == 1)
        {
            team.sprite = teams[16];
        }
        if (MenuScript.countryselect == 18 && PlayerPrefs.GetInt("isTeam18") == 1)
        {
            team.sprite = teams[17];
        }
        #endregion

        #region character_selection

        // For charselection 1 to 18 exactly one entry ends active, index charselection - 1. Any
        // other value matches no block and leaves every character as the scene set it. Each block
        // touches indices 0 to 17, so the array needs at least 18 entries.
        if (MenuScript.charselection == 1)
        {
            Array_characters[0].SetActive(true);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);

        }
        if (MenuScript.charselection == 2)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(true);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }
        if (MenuScript.charselection == 3)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(true);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }
        if (MenuScript.charselection == 4)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(true);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }
        if (MenuScript.charselection == 5)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(true);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 6)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(true);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 7)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(true);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 8)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(true);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 9)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(true);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 10)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(true);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 11)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(true);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 12)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(true);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 13)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(true);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 14)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(true);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 15)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(true);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 16)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(true);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 17)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(true);
            Array_characters[17].SetActive(false);
        }

        if (MenuScript.charselection == 18)
        {
            Array_characters[0].SetActive(false);
            Array_characters[1].SetActive(false);
            Array_characters[2].SetActive(false);
            Array_characters[3].SetActive(false);
            Array_characters[4].SetActive(false);
            Array_characters[5].SetActive(false);
            Array_characters[6].SetActive(false);
            Array_characters[7].SetActive(false);
            Array_characters[8].SetActive(false);
            Array_characters[9].SetActive(false);
            Array_characters[10].SetActive(false);
            Array_characters[11].SetActive(false);
            Array_characters[12].SetActive(false);
            Array_characters[13].SetActive(false);
            Array_characters[14].SetActive(false);
            Array_characters[15].SetActive(false);
            Array_characters[16].SetActive(false);
            Array_characters[17].SetActive(true);
        }
        #endregion

        checkpos18 = 0;
        // Looked up by name while it is active. animationstartnumber and reset use the object of
        // the same name for the popup's start position.
        playerhealth = GameObject.Find("playerhealth").GetComponent<tk2dTextMesh>();
        // Clears the per-box flags box18 to box26, the side flags of the three moving groups and
        // check18col on GameManager, so this session starts with all of them false.
        GameManager.Instance.box18= false;
        GameManager.Instance.box19 = false;
        GameManager.Instance.box20 = false;
        GameManager.Instance.box21 = false;
        GameManager.Instance.box22 = false;
        GameManager.Instance.box23 = false;
        GameManager.Instance.box24 = false;
        GameManager.Instance.box25 = false;
        GameManager.Instance.box26 = false;
        powerobj = false;
        shieldobj = false;
        GameManager.Instance.leftcheck = false;
        GameManager.Instance.rightcheck = false;
        GameManager.Instance.leftcheck1 = false;
        GameManager.Instance.rightcheck1 = false;
        GameManager.Instance.leftcheck2 = false;
        GameManager.Instance.rightcheck2 = false;
        GameManager.Instance.leftcheck3 = false;
        GameManager.Instance.rightcheck3 = false;
        GameManager.Instance.leftcheck4 = false;
        GameManager.Instance.rightcheck4 = false;
        GameManager.Instance.leftcheck5 = false;
        GameManager.Instance.rightcheck5 = false;
        GameManager.Instance.check18col = false;
        randomcounter = 0;

        // Reads the saved total, so coins earned in earlier sessions are shown.
        coins_counter = PlayerPrefs.GetInt("coins");
       
        poscheck = 0;
        coinsText = GameObject.Find("coinstext").GetComponent<Text>();
        coinsText.text = coins_counter.ToString();

        soundcounter = 0;
        // With menucheck false the menu is shown and nothing is built. With menucheck true play
        // starts at once: the UI is looked up and bgmove builds the first pass. finalbtns(1) and
        // reply set the flag true before reloading, while okbtn, home and finalbtns(2) set it
        // false.
        if (!GameManager.Instance.menucheck)
        {
            Menu.SetActive(true);
        }
        else
        {
            Menu.SetActive(false);
            
            Gameplay.SetActive(true);
           

            // score and boxhealth must be found before bgmove runs, because bgmove writes
            // boxhealth.text before every box it makes.
            score = GameObject.Find("Score").GetComponent<Text>();
            boxhealth = GameObject.Find("text").GetComponent<tk2dTextMesh>();
            score_counter = 0;
            counter = 0;
            bgmove();
            GameManager.Instance.shieldactive = false;
            GameManager.Instance.poweractive = false;

            // The end-screen overlay is made transparent and the popup collapsed. endscene sets
            // both back to visible.
            GameObject.Find("black1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            GameObject.Find("popup1").transform.localScale = new Vector2(0, 0);
            coinsText = GameObject.Find("coinstext").GetComponent<Text>();
            // The three end buttons stay disabled until finalbtnstrue runs at the end of their
            // slide-in.
            for (int i = 1; i <= 3;i++)
            {
                GameObject.Find("finalbtn"+i).GetComponent<tk2dButton>().enabled =false;
            }
        }


        if (GameManager.Instance.challenges_start)
        {
            Debug.Log("challenege    "+MenuScript.challenges_task);
            // FindGameObjectsWithTag returns only active objects. Each coin found is shrunk to
            // zero and moved far away, so challenge runs show no coins.
            coinhide = GameObject.FindGameObjectsWithTag("coins");

            foreach (GameObject coin  in coinhide)
            {

                coin.transform.localScale = new Vector2(0, 0); 
                coin.transform.localPosition = (new Vector2(20000f, 200000f));
            }
        }

    }

    /// <summary>
    /// Challenge countdown. It runs challenges_task * 10 one-second steps, so task 3 lasts 30
    /// seconds. Pausing stalls it because of scaled time, and endscene's StopAllCoroutines ends it
    /// before the reward.
    /// </summary>
    IEnumerator timerstart()
    {
        while (timer < MenuScript.challenges_task*10)
        {
            timer++;
            yield return new WaitForSeconds(1f);
        }
        // On a win the ship's drag handler and collider, and the tank's collider and destroyship
        // component, are switched off. The fire effects are stopped and the score is moved
        // off-screen. win_challenge also makes destroyship skip endscene.
        if(timer==MenuScript.challenges_task * 10)
        {
            GameManager.Instance.win_challenge = true;
            rewardpopupshow.transform.localPosition= new Vector3(0, -0.1110001f, 8);
            GameObject.Find("shipdrag").GetComponent<TicketDragHandler>().enabled=false;
            GameObject.Find("shipdrag").GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("tank").GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("tank").GetComponent<destroyship>().enabled = false;
            GameObject.Find("Fire").GetComponent<ParticleSystem>().Stop();
            fire1.SetActive(false);
            fire2.SetActive(false);
            fire3.SetActive(false);
            GameObject.Find("Score").transform.localPosition = (new Vector2(200000f, 90.8f));

            // The reward is 10 × task + 10 coins, added straight to the saved "coins" pref: task 1
            // gives 20 and task 5 gives 60.
            if (MenuScript.challenges_task == 1)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 20);
            }
            if (MenuScript.challenges_task == 2)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 30);
            }
            if (MenuScript.challenges_task == 3)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 40);
            }
            if (MenuScript.challenges_task == 4)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 50);
            }
            if (MenuScript.challenges_task == 5)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 60);
            }
            

        }

        // Tasks 6 to 9 follow the same 10 × task + 10 rule (70 to 100 coins). They sit after the
        // timer check, not inside it.
        if (MenuScript.challenges_task ==6)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 70);
        }
        if (MenuScript.challenges_task == 7)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 80);
        }
        if (MenuScript.challenges_task == 8)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 90);
        }
        if (MenuScript.challenges_task == 9)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
        }
        // Sounds play only when the BackMusic pref is exactly "on". The same check guards every
        // sound in this class.
        if (PlayerPrefs.GetString("BackMusic") == "on")
        {
            SoundController.instance.Play("challengesound");
        }
    }

    /// <summary>
    /// Handler for the win popup. It clears the win flag, sends the reload to the menu (menucheck
    /// false) and sets challenge_check. Lines after LoadLevel still run because the scene load
    /// completes on a later frame.
    /// </summary>
    void okbtn()
    {
        GameManager.Instance.win_challenge = false;
        GameManager.Instance.menucheck = false;
        GameManager.Instance.checkDrag = false;
        MenuScript.teamSelection = 0;
        Application.LoadLevel(0);
        GameManager.Instance.challenge_check = true;
    }

    /// <summary>
    /// One scroll pass. It tweens bg1 from its current local y to -25.5 at the given speed, and
    /// iTween calls resetloop on this object when the tween arrives. resetloop puts bg1 back at 0
    /// and calls bgmove again, so counter rises by one per pass.
    /// </summary>
    void bgmove()
    {
        counter++;
        iTween.MoveTo(GameObject.Find("bg1"), iTween.Hash("y", -25.5F, "speed", speed, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "resetloop", "oncompletetarget", gameObject));
        // The first pass builds all 27 boxes at their Positions. Slots 0 to 17 get health 2. Slots
        // 18 to 26 get their own ranges, stored in value18 to value26; int ranges exclude the top,
        // so value23 is always 8.
        if (counter == 1)
        {
            for (int i = 0; i <= 26; i++)
            {
                if (i <= 17)
                {
                    health_value = UnityEngine.Random.Range(2, 3);
                    boxhealth.text = health_value.ToString();
                    // Parenting to bg1 makes each box ride the scroll. The name set here is the
                    // only handle that posfun, resetloop and Update use.
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 18)
                {
                    value18 = UnityEngine.Random.Range(3, 8);
                    boxhealth.text = value18.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 19)
                {
                    value19 = UnityEngine.Random.Range(3, 10);
                    boxhealth.text = value19.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 20)
                {
                    value20 = UnityEngine.Random.Range(5, 10);
                    boxhealth.text = value20.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 21)
                {
                    value21 = UnityEngine.Random.Range(4, 10);
                    boxhealth.text = value21.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 22)
                {
                    value22 = UnityEngine.Random.Range(6, 9);
                    boxhealth.text = value22.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 23)
                {
                    value23 = UnityEngine.Random.Range(8, 9);
                    boxhealth.text = value23.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 24)
                {
                    value24 = UnityEngine.Random.Range(3, 10);
                    boxhealth.text = value24.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 25)
                {
                    value25 = UnityEngine.Random.Range(7, 10);
                    boxhealth.text = value25.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }
                if (i == 26)
                {
                    value26 = UnityEngine.Random.Range(4, 9);
                    boxhealth.text = value26.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;
                }

            }
        }
        else if (counter >= 2)
        {
         
            // Rows 9 to 17 are rebuilt every pass, with health set by score_counter. The bands are
            // tested in order, so 201–400 is caught before the wider 50–500 band. A score of 300
            // gives 30–49 and, at i == 9, starts rain. Scores of 100 or 450 give 30–49 and stop
            // rain. 501–2000 gives 50–69 and 2001–1000000 gives 80–99. Above 1000000 no band
            // matches, and the box copies whatever text was written last.
            for (int i = 9; i <= 17; i++)
            {
                    if (score_counter < 50)
                    {
                        boxhealth.text = UnityEngine.Random.Range(5, 10).ToString();
                    }
                    else if (score_counter > 200 & score_counter <= 400)
                    {
                        boxhealth.text = UnityEngine.Random.Range(30, 50).ToString();
                        if (i == 9)
                        {
                            GameObject.Find("rain").GetComponent<ParticleSystem>().Play();
                            if (PlayerPrefs.GetString("BackMusic") == "on")
                            {
                                SoundController.instance.Play("lightsound");
                            }
                        }
                    }
                    else if (score_counter >= 50 & score_counter <= 500)
                    {
                        boxhealth.text = UnityEngine.Random.Range(30, 50).ToString();
                       
                        GameObject.Find("rain").GetComponent<ParticleSystem>().Stop();

                        if (PlayerPrefs.GetString("BackMusic") == "on")
                        {
                            SoundController.instance.Stop("lightsound");
                        }
                    }
                    else if (score_counter > 500 & score_counter <= 2000)
                    {
                        boxhealth.text = UnityEngine.Random.Range(50, 70).ToString();
                    }
                    else if (score_counter > 2000 & score_counter <= 1000000)
                    {
                        boxhealth.text = UnityEngine.Random.Range(80, 100).ToString();
                    }
                CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                CreateBox.name = "CreateBox" + i;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }

            // Upper boxes carry down. Each CreateBox18 to 26 still found and not flagged is copied
            // into slot 0 to 8 with its stored value. Destroy is deferred to the end of the frame,
            // so when bgmove is called from resetloop these lookups still see the boxes just sent
            // to Destroy. A box destroyed in an earlier frame, or one flagged on GameManager,
            // leaves its slot empty.
            if (GameObject.Find("CreateBox18") && !GameManager.Instance.box18 )
            {
                boxhealth.text = value18.ToString();
                CreateBox = Instantiate(Box, Positions[0], Quaternion.identity);
                CreateBox.name = "CreateBox" + 0;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox19")&& !GameManager.Instance.box19)
            {
                boxhealth.text = value19.ToString();
                CreateBox = Instantiate(Box, Positions[1], Quaternion.identity);
                CreateBox.name = "CreateBox" + 1;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox20") && !GameManager.Instance.box20 )
            {
                boxhealth.text = value20.ToString();
                CreateBox = Instantiate(Box, Positions[2], Quaternion.identity);
                CreateBox.name = "CreateBox" + 2;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox21") && !GameManager.Instance.box21)
            {
                boxhealth.text = value21.ToString();
                CreateBox = Instantiate(Box, Positions[3], Quaternion.identity);
                CreateBox.name = "CreateBox" + 3;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox22") && !GameManager.Instance.box22)
            {
                boxhealth.text = value22.ToString();
                CreateBox = Instantiate(Box, Positions[4], Quaternion.identity);
                CreateBox.name = "CreateBox" + 4;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox23") && !GameManager.Instance.box23)
            {
                boxhealth.text = value23.ToString();
                CreateBox = Instantiate(Box, Positions[5], Quaternion.identity);
                CreateBox.name = "CreateBox" + 5;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox24")&& !GameManager.Instance.box24)
            {
                boxhealth.text = value24.ToString();
                CreateBox = Instantiate(Box, Positions[6], Quaternion.identity);
                CreateBox.name = "CreateBox" + 6;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox25") && !GameManager.Instance.box25 )
            {
                boxhealth.text = value25.ToString();
                CreateBox = Instantiate(Box, Positions[7], Quaternion.identity);
                CreateBox.name = "CreateBox" + 7;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }
            if (GameObject.Find("CreateBox26") && !GameManager.Instance.box26 )
            {
                boxhealth.text = value26.ToString();
                CreateBox = Instantiate(Box, Positions[8], Quaternion.identity);
                CreateBox.name = "CreateBox" + 8;
                CreateBox.transform.parent = GameObject.Find("bg1").transform;
            }

            // A new upper row is made with health 10 to 19. This overwrites value18 to value26, so
            // the next carry-down uses these numbers.
            for (int i = 18; i <= 26; i++)
            {
                if (i == 18)
                {
                    value18 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value18.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 19)
                {
                    value19 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value19.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 20)
                {
                    value20 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value20.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 21)
                {
                    value21 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value21.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 22)
                {
                    value22 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value22.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 23)
                {
                    value23 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value23.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 24)
                {
                    value24 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value24.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 25)
                {
                    value25 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value25.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
                if (i == 26)
                {
                    value26 = UnityEngine.Random.Range(10, 20);
                    boxhealth.text = value26.ToString();
                    CreateBox = Instantiate(Box, Positions[i], Quaternion.identity);
                    CreateBox.name = "CreateBox" + i;
                    CreateBox.transform.parent = GameObject.Find("bg1").transform;

                }
              
                
                // This check runs on each of the nine loop steps, but the flags allow at most one
                // shield and one power per pass. The shield needs counter % 3 == 0 and the power
                // needs counter % 2 == 0: counter 3 gives a shield, 4 a power, 6 both and 5
                // neither. The originals are found by name in the scene and copied to a random
                // point within these ranges.
                if (counter % 3 == 0 && !powerobj)
                {
                    shield = Instantiate(GameObject.Find("power up shield"), new Vector2(UnityEngine.Random.Range(-3.053897f, 2.83f), UnityEngine.Random.Range(15.65f, 12.78f)), Quaternion.identity);
                    shield.transform.parent = GameObject.Find("bg1").transform;
                    powerobj = true;
                }
                if (counter % 2 == 0 &&  !shieldobj)
                {
                    power= Instantiate(GameObject.Find("power up Power"), new Vector2(UnityEngine.Random.Range(-3.053897f, 2.83f), UnityEngine.Random.Range(15.65f, 12.78f)), Quaternion.identity);
                    power.transform.parent = GameObject.Find("bg1").transform;
                    shieldobj = true;
                }
            }
            
                // Raised at the end of every recycling pass; resetloop raises it as well.
                GameManager.Instance.check18col = true;
        }
        // Invoke with a tiny delay runs posfun on a later frame, after the deferred Destroy calls
        // from resetloop have taken effect. Each CreateBox name then finds only the copy made in
        // this pass.
        Invoke("posfun", 0.0000001f);
    }

    /// <summary>
    /// Called by iTween when the bg1 scroll tween ends. The x of CreateBox18, if the player has not
    /// destroyed it, is read here, before the boxes are destroyed in the loop below, because
    /// afterwards that name may point at nothing or at a fresh box.
    /// </summary>
    private void resetloop()
    {
        if (GameObject.Find("CreateBox18"))
        {
            checkpos18 = GameObject.Find("CreateBox18").transform.localPosition.x;
        }
        GameManager.Instance.check18col = true;
        // bg1 snaps back to 0 before bgmove starts the next tween from there, so every pass covers
        // the same 25.5 units.
        GameObject.Find("bg1").transform.localPosition = (new Vector2(0, 0));
        for (int i = 0; i <= 26; i++)
        {
            Destroy(GameObject.Find("CreateBox" + i));
        }
        if (shield)
        {
            Destroy(shield);
        }
        if (power)
        {
            Destroy(power);
        }
        // Clearing both flags lets the next bgmove spawn power-ups again when counter allows.
        powerobj = false;
        shieldobj = false;
        bgmove();
    }

    /// <summary>
    /// Builds groups of three. Two followers are parented under the first child of their leader, so
    /// moving, scaling or hiding the leader carries both followers. The leaders are 9, 12, 15, 18,
    /// 21 and 24, plus 0, 3 and 6 when their copies exist.
    /// </summary>
    private void posfun()
    {
        // Every box needs at least one child. GetChild(0) is the group anchor, and it is also
        // where the collider and CollisionScript are looked for when a box is hidden.
        GameObject.Find("CreateBox10").transform.parent = GameObject.Find("CreateBox9").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox11").transform.parent = GameObject.Find("CreateBox9").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox13").transform.parent = GameObject.Find("CreateBox12").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox14").transform.parent = GameObject.Find("CreateBox12").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox16").transform.parent = GameObject.Find("CreateBox15").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox17").transform.parent = GameObject.Find("CreateBox15").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox19").transform.parent = GameObject.Find("CreateBox18").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox20").transform.parent = GameObject.Find("CreateBox18").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox22").transform.parent = GameObject.Find("CreateBox21").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox23").transform.parent = GameObject.Find("CreateBox21").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox25").transform.parent = GameObject.Find("CreateBox24").transform.GetChild(0).gameObject.transform;
        GameObject.Find("CreateBox26").transform.parent = GameObject.Find("CreateBox24").transform.GetChild(0).gameObject.transform;

        // The groups under slots 0, 3 and 6 are built only from copies that were actually created
        // this pass. A box flagged in box18..box26, or already gone, got no copy in bgmove.
        if (!GameManager.Instance.box19 && GameObject.Find("CreateBox1")!=null && GameObject.Find("CreateBox0") != null)
        {
            GameObject.Find("CreateBox1").transform.parent = GameObject.Find("CreateBox0").transform.GetChild(0).gameObject.transform;
            }
            if (!GameManager.Instance.box20 && GameObject.Find("CreateBox2")!=null && GameObject.Find("CreateBox0") != null)
            {
                GameObject.Find("CreateBox2").transform.parent = GameObject.Find("CreateBox0").transform.GetChild(0).gameObject.transform;
            }
            
            if (!GameManager.Instance.box22 && GameObject.Find("CreateBox4")!=null && GameObject.Find("CreateBox3") != null)
            {
                GameObject.Find("CreateBox4").transform.parent = GameObject.Find("CreateBox3").transform.GetChild(0).gameObject.transform;
            }
            if (!GameManager.Instance.box23 && GameObject.Find("CreateBox5")!=null && GameObject.Find("CreateBox3") != null)
            {
                GameObject.Find("CreateBox5").transform.parent = GameObject.Find("CreateBox3").transform.GetChild(0).gameObject.transform;
            }
            
        if (!GameManager.Instance.box25 && GameObject.Find("CreateBox7")!=null && GameObject.Find("CreateBox6") != null)
            {
                GameObject.Find("CreateBox7").transform.parent = GameObject.Find("CreateBox6").transform.GetChild(0).gameObject.transform;
            }
            if (!GameManager.Instance.box26 && GameObject.Find("CreateBox8")!=null && GameObject.Find("CreateBox6") != null)
            {
                GameObject.Find("CreateBox8").transform.parent = GameObject.Find("CreateBox6").transform.GetChild(0).gameObject.transform;
            }

        poscheck++;
        // First call: leaders 0, 3 and 6 get fresh random x values, then random0, random3 and
        // random6 are rolled for the upper leaders 18, 21 and 24. Each upper y sits 25.54 above
        // its lower partner (26.68 vs 1.14, 28.76 vs 3.22, 30.89 vs 5.35), about the 25.5 that bg1
        // travels per pass. The copy placed next pass therefore appears where the upper group had
        // scrolled to.
        if (poscheck == 1)
        {
            GameObject.Find("CreateBox0").transform.localPosition = new Vector2(UnityEngine.Random.Range(-3.0500f, -1.660f), 1.140f);
            GameObject.Find("CreateBox3").transform.localPosition = new Vector2(UnityEngine.Random.Range(1.640f, 3.13f), 3.220f);
            GameObject.Find("CreateBox6").transform.localPosition = new Vector2(UnityEngine.Random.Range(1.640f, 3.13f), 5.350f);

            random0 = UnityEngine.Random.Range(-3.0500f, -1.660f);
            random3 = UnityEngine.Random.Range(1.640f, 3.13f);
            random6 = UnityEngine.Random.Range(1.490f, 3.110f);


            GameObject.Find("CreateBox18").transform.localPosition = new Vector2(random0, 26.680f);
            GameObject.Find("CreateBox21").transform.localPosition = new Vector2(random3, 28.760f);
            GameObject.Find("CreateBox24").transform.localPosition = new Vector2(random6, 30.890f);
            // falseobj1 is 22 or 23, a follower of 21, so only that box disappears. falseobj4 is
            // 24, 25 or 26. 24 is itself a leader, so choosing it also hides 25 and 26, which were
            // parented under it above.
            falseobj1 = UnityEngine.Random.Range(22, 24);
            falseobj4 = UnityEngine.Random.Range(24, 27);
            // Hiding means scale 0, then removing the BoxCollider and CollisionScript from the
            // box's first child. After that, the BoxCollider is removed from every transform below
            // it, and CollisionScript from those tagged hurdles. The removals run only while that
            // first child still has a BoxCollider.
            GameObject.Find("CreateBox" + falseobj1).transform.localScale = (new Vector2(0, 0));
            if (GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<BoxCollider>())
            {
                Destroy(GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<CollisionScript>());
                Destroy(GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<BoxCollider>());
                Transform[] children = GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponentsInChildren<Transform>();
                foreach (Transform obj in children)
                {
                    if (obj.CompareTag("hurdles"))
                    {
                        Destroy(obj.GetComponent<CollisionScript>());
                    }
                    Destroy(obj.GetComponent<BoxCollider>());
                }
            }

            GameObject.Find("CreateBox" + falseobj4).transform.localScale = (new Vector2(0, 0));
            if (GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<BoxCollider>())
            {
                Destroy(GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<CollisionScript>());
                Destroy(GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<BoxCollider>());
                Transform[] children = GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponentsInChildren<Transform>();
                foreach (Transform obj in children)
                {
                    if (obj.CompareTag("hurdles"))
                    {
                        Destroy(obj.GetComponent<CollisionScript>());
                    }
                    Destroy(obj.GetComponent<BoxCollider>());
                }
            }
        }
        // Later calls first replay the last pass's choices on the carried-down copies. Slots 0, 3
        // and 6 take random0, random3 and random6. The slot 18 below each hidden box is hidden too
        // (22 → 4, 23 → 5, 24 → 6, 25 → 7, 26 → 8), so a gap keeps its place as it moves down.
        // These reads must come before the new rolls further down overwrite the values.
        if (poscheck >= 2)
        {
            if (GameObject.Find("CreateBox0"))
            {
                GameObject.Find("CreateBox0").transform.localPosition = new Vector2(random0, 1.140f);
            }
            if (GameObject.Find("CreateBox3"))
            {
                GameObject.Find("CreateBox3").transform.localPosition = new Vector2(random3, 3.220f);
            }
            if (GameObject.Find("CreateBox6"))
            {
                GameObject.Find("CreateBox6").transform.localPosition = new Vector2(random6, 5.350f);
            }

            if (falseobj1 == 22)
            {
                GameObject.Find("CreateBox4").transform.localScale = (new Vector2(0, 0));
                if (GameObject.Find("CreateBox4").transform.GetChild(0).GetComponent<BoxCollider>())
                {
                    Destroy(GameObject.Find("CreateBox4").transform.GetChild(0).GetComponent<CollisionScript>());
                    Destroy(GameObject.Find("CreateBox4").transform.GetChild(0).GetComponent<BoxCollider>());
                    Transform[] children = GameObject.Find("CreateBox4").transform.GetChild(0).GetComponentsInChildren<Transform>();
                    foreach (Transform obj in children)
                    {
                        if (obj.CompareTag("hurdles"))
                        {
                            Destroy(obj.GetComponent<CollisionScript>());
                        }
                        Destroy(obj.GetComponent<BoxCollider>());
                    }
                }
            }
            if (falseobj1 == 23)
            {
                GameObject.Find("CreateBox5").transform.localScale = (new Vector2(0, 0));
                if (GameObject.Find("CreateBox5").transform.GetChild(0).GetComponent<BoxCollider>())
                {
                    Destroy(GameObject.Find("CreateBox5").transform.GetChild(0).GetComponent<CollisionScript>());
                    Destroy(GameObject.Find("CreateBox5").transform.GetChild(0).GetComponent<BoxCollider>());
                    Transform[] children = GameObject.Find("CreateBox5").transform.GetChild(0).GetComponentsInChildren<Transform>();
                    foreach (Transform obj in children)
                    {
                        if (obj.CompareTag("hurdles"))
                        {
                            Destroy(obj.GetComponent<CollisionScript>());
                        }
                        Destroy(obj.GetComponent<BoxCollider>());
                    }
                }
            }
            if (falseobj4 == 24)
            {
                GameObject.Find("CreateBox6").transform.localScale = (new Vector2(0, 0));
                if (GameObject.Find("CreateBox6").transform.GetChild(0).GetComponent<BoxCollider>())
                {
                    Destroy(GameObject.Find("CreateBox6").transform.GetChild(0).GetComponent<CollisionScript>());
                    Destroy(GameObject.Find("CreateBox6").transform.GetChild(0).GetComponent<BoxCollider>());
                    Transform[] children = GameObject.Find("CreateBox6").transform.GetChild(0).GetComponentsInChildren<Transform>();
                    foreach (Transform obj in children)
                    {
                        if (obj.CompareTag("hurdles"))
                        {
                            Destroy(obj.GetComponent<CollisionScript>());
                        }
                        Destroy(obj.GetComponent<BoxCollider>());
                    }
                }
            }
            if (falseobj4 == 25)
            {
                GameObject.Find("CreateBox7").transform.localScale = (new Vector2(0, 0));
                if (GameObject.Find("CreateBox7").transform.GetChild(0).GetComponent<BoxCollider>())
                {
                    Destroy(GameObject.Find("CreateBox7").transform.GetChild(0).GetComponent<CollisionScript>());
                    Destroy(GameObject.Find("CreateBox7").transform.GetChild(0).GetComponent<BoxCollider>());
                    Transform[] children = GameObject.Find("CreateBox7").transform.GetChild(0).GetComponentsInChildren<Transform>();
                    foreach (Transform obj in children)
                    {
                        if (obj.CompareTag("hurdles"))
                        {
                            Destroy(obj.GetComponent<CollisionScript>());
                        }
                        Destroy(obj.GetComponent<BoxCollider>());
                    }
                }
            }
            if (falseobj4 == 26)
            {
                GameObject.Find("CreateBox8").transform.localScale = (new Vector2(0, 0));
                if (GameObject.Find("CreateBox8").transform.GetChild(0).GetComponent<BoxCollider>())
                {
                    Destroy(GameObject.Find("CreateBox8").transform.GetChild(0).GetComponent<CollisionScript>());
                    Destroy(GameObject.Find("CreateBox8").transform.GetChild(0).GetComponent<BoxCollider>());
                    Transform[] children = GameObject.Find("CreateBox8").transform.GetChild(0).GetComponentsInChildren<Transform>();
                    foreach (Transform obj in children)
                    {
                        if (obj.CompareTag("hurdles"))
                        {
                            Destroy(obj.GetComponent<CollisionScript>());
                        }
                        Destroy(obj.GetComponent<BoxCollider>());
                    }
                }
            }


            // New values for the upper row. The next posfun call will copy these choices onto
            // slots 0 to 8.
            random0 = UnityEngine.Random.Range(-3.0500f, -1.660f);
            random3 = UnityEngine.Random.Range(1.640f, 3.13f);
            random6 = UnityEngine.Random.Range(1.490f, 3.110f);


            GameObject.Find("CreateBox18").transform.localPosition = new Vector2(random0, 26.680f);
            GameObject.Find("CreateBox21").transform.localPosition = new Vector2(random3, 28.760f);
            GameObject.Find("CreateBox24").transform.localPosition = new Vector2(random6, 30.890f);
            falseobj1 = UnityEngine.Random.Range(22, 24);
            falseobj4 = UnityEngine.Random.Range(24, 27);
            GameObject.Find("CreateBox" + falseobj1).transform.localScale = (new Vector2(0, 0));
            if (GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<BoxCollider>())
            {
                Destroy(GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<CollisionScript>());
                Destroy(GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponent<BoxCollider>());
                Transform[] children = GameObject.Find("CreateBox" + falseobj1).transform.GetChild(0).GetComponentsInChildren<Transform>();
                foreach (Transform obj in children)
                {
                    if (obj.CompareTag("hurdles"))
                    {
                        Destroy(obj.GetComponent<CollisionScript>());
                    }
                    Destroy(obj.GetComponent<BoxCollider>());
                }
            }
            GameObject.Find("CreateBox" + falseobj4).transform.localScale = (new Vector2(0, 0));
            if (GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<BoxCollider>())
            {
                Destroy(GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<CollisionScript>());
                Destroy(GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponent<BoxCollider>());
                Transform[] children = GameObject.Find("CreateBox" + falseobj4).transform.GetChild(0).GetComponentsInChildren<Transform>();
                foreach (Transform obj in children)
                {
                    if (obj.CompareTag("hurdles"))
                    {
                        Destroy(obj.GetComponent<CollisionScript>());
                    }
                    Destroy(obj.GetComponent<BoxCollider>());
                }
            }
        }
        // The per-box flags are cleared only after this pass's copies are placed. A flag set
        // during the coming pass therefore affects only the next carry-down.
        GameManager.Instance.box18 = false;
            GameManager.Instance.box19 = false;
            GameManager.Instance.box20 = false;
            GameManager.Instance.box21 = false;
            GameManager.Instance.box22 = false;
            GameManager.Instance.box23 = false;
            GameManager.Instance.box24 = false;
            GameManager.Instance.box25 = false;
            GameManager.Instance.box26 = false;
        // Box hiding in the moving rows continues in animationstart, which begins after this
        // pass's groups exist.
        StartCoroutine(animationstart());
    }

    /// <summary>
    /// Hides boxes in the moving rows after a 0.3 s scaled wait: up to two of the followers 10 and
    /// 11, and one of 16 and 17.
    /// </summary>
    IEnumerator animationstart()
    {
        GameObject.Find("CreateBox9").transform.GetChild(0).transform.Translate(Vector3.forward * Time.deltaTime);

        yield return new WaitForSeconds(0.3f);
        falseobj2 = UnityEngine.Random.Range(10, 12);
        falseobj3 = UnityEngine.Random.Range(10, 12);
        falseobj5 = UnityEngine.Random.Range(16, 18);
        // If both rolls match, falseobj3 is re-rolled from 9 to 17, at most twice. If it still
        // matches, the same box is hidden twice, so only one box goes. A roll of 9 hides the whole
        // group led by 9. Rolls of 12 and 15 scale those boxes to zero but leave their collisions
        // in place, because their colliders are not on a first child.
        if (falseobj2 == falseobj3)
        {
            falseobj3 = UnityEngine.Random.Range(9, 18);
            if (falseobj2 == falseobj3)
            {
                falseobj3 = UnityEngine.Random.Range(9, 18);
            }
        }
        GameObject.Find("CreateBox" + falseobj2).transform.localScale = (new Vector2(0, 0));
        if (GameObject.Find("CreateBox" + falseobj2).transform.GetChild(0).GetComponent<BoxCollider>())
        {
            Destroy(GameObject.Find("CreateBox" + falseobj2).transform.GetChild(0).GetComponent<CollisionScript>());
            Destroy(GameObject.Find("CreateBox" + falseobj2).transform.GetChild(0).GetComponent<BoxCollider>());
            Transform[] children = GameObject.Find("CreateBox" + falseobj2).transform.GetChild(0).GetComponentsInChildren<Transform>();
            foreach (Transform obj in children)
            {
                if (obj.CompareTag("hurdles"))
                {
                    Destroy(obj.GetComponent<CollisionScript>());
                }
                Destroy(obj.GetComponent<BoxCollider>());
            }
        }

        GameObject.Find("CreateBox" + falseobj3).transform.localScale = (new Vector2(0, 0));
        if (GameObject.Find("CreateBox" + falseobj3).transform.GetChild(0).GetComponent<BoxCollider>())
        {
            Destroy(GameObject.Find("CreateBox" + falseobj3).transform.GetChild(0).GetComponent<CollisionScript>());
            Destroy(GameObject.Find("CreateBox" + falseobj3).transform.GetChild(0).GetComponent<BoxCollider>());
            Transform[] children = GameObject.Find("CreateBox" + falseobj3).transform.GetChild(0).GetComponentsInChildren<Transform>();
            foreach (Transform obj in children)
            {
                if (obj.CompareTag("hurdles"))
                {
                    Destroy(obj.GetComponent<CollisionScript>());
                }
                Destroy(obj.GetComponent<BoxCollider>());
            }
        }

        GameObject.Find("CreateBox" + falseobj5).transform.localScale = (new Vector2(0, 0));
        if (GameObject.Find("CreateBox" + falseobj5).transform.GetChild(0).GetComponent<BoxCollider>())
        {
            Destroy(GameObject.Find("CreateBox" + falseobj5).transform.GetChild(0).GetComponent<CollisionScript>());
            Destroy(GameObject.Find("CreateBox" + falseobj5).transform.GetChild(0).GetComponent<BoxCollider>());
            Transform[] children = GameObject.Find("CreateBox" + falseobj5).transform.GetChild(0).GetComponentsInChildren<Transform>();
            foreach (Transform obj in children)
            {
                if (obj.CompareTag("hurdles"))
                {
                    Destroy(obj.GetComponent<CollisionScript>());
                }
                Destroy(obj.GetComponent<BoxCollider>());
            }
        }
        // Every other run (the 1st, 3rd, 5th and so on) moves the group led by CreateBox12 to
        // (1000, 10000) with its colliders stripped. Its followers 13 and 14 go with it.
        randomcounter++;
        if (randomcounter % 2 != 0)
        {
            GameObject.Find("CreateBox12").transform.localPosition = new Vector2(1000, 10000);
            if (GameObject.Find("CreateBox12").transform.GetChild(0).GetComponent<BoxCollider>())
            {
                Destroy(GameObject.Find("CreateBox12").transform.GetChild(0).GetComponent<CollisionScript>());
                Destroy(GameObject.Find("CreateBox12").transform.GetChild(0).GetComponent<BoxCollider>());
                Transform[] children = GameObject.Find("CreateBox12").transform.GetChild(0).GetComponentsInChildren<Transform>();
                foreach (Transform obj in children)
                {
                    if (obj.CompareTag("hurdles"))
                    {
                        Destroy(obj.GetComponent<CollisionScript>());
                    }
                    Destroy(obj.GetComponent<BoxCollider>());
                }
            }
        }
    }

    /// <summary>
    /// Shows the health popup. It makes the popup opaque, floats it 0.8 up over 0.5 s and starts
    /// the fade. When the tween completes, iTween calls reset on this object.
    /// </summary>
    public void animationstartnumber()
    {
        GameObject.Find("healthanimation").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 1);
        iTween.MoveTo(GameObject.Find("healthanimation"), iTween.Hash("y", GameObject.Find("healthanimation").transform.position.y + 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "reset", "oncompletetarget", gameObject));
        StartCoroutine(alphadecrease());
    }

    IEnumerator alphadecrease()
    {
        // Each step lowers alpha by 0.01. WaitForSeconds cannot wait less than one frame, so the
        // fade goes at most 0.01 per frame, for example about 0.3 over the 0.5 s tween at 60 fps.
        // After that, reset sets alpha to 0, and the loop ends one step later.
        while (GameObject.Find("healthanimation").GetComponent<tk2dTextMesh>().color.a >= 0)
        {
            GameObject.Find("healthanimation").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, GameObject.Find("healthanimation").GetComponent<tk2dTextMesh>().color.a - 0.01f);
            yield return new WaitForSeconds(0.005f);
        }
    }

    /// <summary>
    /// Hides the popup and puts it back on playerhealth, so the next call starts from there.
    /// </summary>
    void reset()
    {
        GameObject.Find("healthanimation").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, 0);
        GameObject.Find("healthanimation").transform.position = new Vector2(GameObject.Find("playerhealth").transform.position.x, GameObject.Find("playerhealth").transform.position.y);
    }

    /// <summary>
    /// Pulse: grows Score to 1.1 in 0.2 s, then backvalue returns it to 1 in another 0.2 s.
    /// </summary>
    public void scorescale()
    {
        iTween.ScaleTo(GameObject.Find("Score"), iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.2f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "backvalue", "oncompletetarget", gameObject));
    }

    void backvalue()
    {
        iTween.ScaleTo(GameObject.Find("Score"), iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncomplete", "", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// End of a run. It sinks tank 10 units below its current local y over 2 s, stops its effects
    /// and plays one of two sounds at even odds; Random.Range(1, 3) gives 1 or 2.
    /// </summary>
    public void destroyship()
    {
        iTween.MoveTo(GameObject.Find("tank"), iTween.Hash("y", GameObject.Find("tank").transform.localPosition.y - 10, "time", 2, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "", "oncompletetarget", gameObject));
        GameObject.Find("Fire").GetComponent<ParticleSystem>().Stop();
        GameObject.Find("Sprays_01").GetComponent<ParticleSystem>().Stop();
        if (PlayerPrefs.GetString("BackMusic") == "on")
        {
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                SoundController.instance.Play("taskSound1");
            }
            else
            {
                SoundController.instance.Play("taskSound2");
            }
        }


        // gameOverCounter is static and so counts deaths across scene reloads. The social panel is
        // shown on even counts, and ads are shown on odd counts from 3 on (3, 5, 7 …).
        gameOverCounter++;
        // On even counts the panel opens only while clickFB is still 0. GoToFb sets it to 1, so
        // after one visit the panel never opens again.
        if (gameOverCounter % 2 == 0)
        {
            if (PlayerPrefs.GetInt("clickFB") == 0)
            {
                FbPanel.SetActive(true);
                if (!GameManager.Instance.crossFB)
                {
                    GameManager.Instance.crossFB = true;
                }
            }
        }
            // After a challenge win the reward popup is already showing, so the end screen is
            // skipped.
            if (!GameManager.Instance.win_challenge)
            {
                endscene();
            }
    }
    
    /// <summary>
    /// StopAllCoroutines ends any of this object's coroutines still running: the challenge timer,
    /// the fade, the praise text and animationstart. timeScale is restored so the one-second slides
    /// also play after a pause. The last slide calls finalbtnstrue, so the buttons are enabled only
    /// once they are in place.
    /// </summary>
    void endscene()
        {
            StopAllCoroutines();
                UnityEngine.Time.timeScale = 1f;

            iTween.MoveTo(GameObject.Find("finalbtn1"), iTween.Hash("x", 0f, "y", 0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
                iTween.MoveTo(GameObject.Find("finalbtn2"), iTween.Hash("x", 0f, "y", -1.050f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint));
            iTween.MoveTo(GameObject.Find("finalbtn3"), iTween.Hash("x",0f,"y",-2.100f,"time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint, "oncomplete", "finalbtnstrue", "oncompletetarget", gameObject));
                GameObject.Find("black1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                GameObject.Find("popup1").transform.localScale = new Vector2(1, 1);
                GameObject.Find("Score").transform.localPosition = new Vector2(-14.4f, 90.8f);
                GameObject.Find("Score").transform.localScale = new Vector2(0.8f, 0.8f);
            // gamespeed is a static on CollisionScript. Every exit path in this class also sets it
            // to 0.
            CollisionScript.gamespeed = 0;

            if (gameOverCounter % 2 != 0 && gameOverCounter >= 3)
            {
                if(AdsManager.Instance)
                {
                    AdsManager.Instance.OnGameComplete();
                }
            }
        }


    /// <summary>
    /// Enables buttons 1 to 3 and adds the arrow effect components to them. Each call adds new
    /// components.
    /// </summary>
    void finalbtnstrue()
    {
        for (int i = 1; i <= 3; i++)
        {
            GameObject.Find("finalbtn" + i).GetComponent<tk2dButton>().enabled = true;
        }
        GameObject.Find("finalbtn1").AddComponent<LeftArrowEffect>();
            GameObject.Find("finalbtn2").AddComponent<rightarrow>();
        GameObject.Find("finalbtn3").AddComponent<LeftArrowEffect>();

    }
    /// <summary>
    /// num 1 replays in the same mode; menucheck is true, so the reloaded Start goes straight into
    /// play. num 2 returns to the menu. num 3 opens the store page for Application.identifier
    /// without leaving the scene.
    /// </summary>
    void finalbtns(int num)
    {
        if (num == 1)
        {
            Debug.Log("challenge wala" + GameManager.Instance.challenges_start);
            Debug.Log("general wala" + GameManager.Instance.general_play);
            GameManager.Instance.win_challenge = false;
            // Keeps the current mode. A challenge stays a challenge with general_play cleared, and
            // general play clears challenges_start. Because the first block clears general_play,
            // at most one of the two blocks changes anything.
            if (GameManager.Instance.challenges_start)
            {
                GameManager.Instance.general_play = false;
                GameManager.Instance.challenges_start = true;
            }
            if (GameManager.Instance.general_play)
            {
                GameManager.Instance.challenges_start = false;
           }

            GameManager.Instance.menucheck = true;
            UnityEngine.Time.timeScale = 1f;
            GameManager.Instance.checkDrag = false;
            CollisionScript.gamespeed = 0;
            MenuScript.teamSelection = 0;
            Application.LoadLevel(0);
            if (PlayerPrefs.GetInt("selectedTeam") == 1)
            {
                team.sprite = teams[0];
            }
            if (PlayerPrefs.GetInt("selectedTeam") == 2)
            {
                team.sprite = teams[1];
            }
        }
        if (num == 2)
        {
            GameManager.Instance.menucheck = false;
            UnityEngine.Time.timeScale = 1f;
            GameManager.Instance.checkDrag = false;
            CollisionScript.gamespeed = 0;
            MenuScript.teamSelection = 0;
            Application.LoadLevel(0);
            if (PlayerPrefs.GetInt("selectedTeam") == 1)
            {
                team.sprite = teams[0];
            }
            if (PlayerPrefs.GetInt("selectedTeam") == 2)
            {
                team.sprite = teams[1];
            }
        }
        if (num == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }



    #region Pause

    /// <summary>
    /// Pauses: checkDrag is set, the overlay moves to the origin, the fire is paused and timeScale
    /// is set to 0. A timeScale of 0 also freezes WaitForSeconds coroutines such as the challenge
    /// timer. continuegame reverses each of these steps.
    /// </summary>
    void Pausebtn()
    {
        GameManager.Instance.checkDrag = true;

        GameObject.Find("pauseblack2").transform.localPosition = new Vector3(0f, 0f, 1);
        GameObject.Find("Fire").GetComponent<ParticleSystem>().Pause();
        UnityEngine.Time.timeScale = 0;
        if(AdsManager.Instance)
        {
            AdsManager.Instance.OnGamePause();
        }

    }

    /// <summary>
    /// The overlay is hidden by parking it at (100, 100), not by disabling it, matching how
    /// Pausebtn shows it.
    /// </summary>
    void continuegame()
    {
        GameObject.Find("Fire").GetComponent<ParticleSystem>().Play();
        GameManager.Instance.checkDrag = false;
        GameObject.Find("pauseblack2").transform.localPosition = new Vector3(100f, 100f, 1);
        UnityEngine.Time.timeScale = 1;
    }

    /// <summary>
    /// Back to the menu with menucheck false. timeScale is global and outlives the scene, so it is
    /// restored to 1 here, or a reload after a pause would stay frozen.
    /// </summary>
    void home()
    {
        GameManager.Instance.menucheck = false;
        GameManager.Instance.checkDrag = false;
        UnityEngine.Time.timeScale = 1f;
        CollisionScript.gamespeed = 0;
        MenuScript.teamSelection = 0;
        Application.LoadLevel(0);
        if (PlayerPrefs.GetInt("selectedTeam") == 1)
        {
            team.sprite = teams[0];
        }
        if (PlayerPrefs.GetInt("selectedTeam") == 2)
        {
            team.sprite = teams[1];
        }
    }

    /// <summary>
    /// Restarts straight into play with menucheck true. Unlike home and finalbtns, it leaves
    /// MenuScript.teamSelection as it is.
    /// </summary>
    void reply()
    {
        UnityEngine.Time.timeScale = 1f;
        GameManager.Instance.checkDrag = false;
        GameManager.Instance.menucheck =true;
        CollisionScript.gamespeed = 0;
        Application.LoadLevel(0);
        if (PlayerPrefs.GetInt("selectedTeam") == 1)
        {
            team.sprite = teams[0];
        }
        if (PlayerPrefs.GetInt("selectedTeam") == 2)
        {
            team.sprite = teams[1];
        }
    }
    #endregion

    /// <summary>
    /// Opens the social page and records clickFB = 1, which stops destroyship from showing FbPanel
    /// again.
    /// </summary>
    public void GoToFb()
    {
        Application.OpenURL("https://www.facebook.com/samplestudio.page/");
        PlayerPrefs.SetInt("clickFB", 1);
    }

    /// <summary>
    /// Only hides the panel. clickFB stays 0, so the panel can return on a later even game over.
    /// </summary>
    public void crossBtn()
    {
        FbPanel.SetActive(false);
    }

    /// <summary>
    /// Moves each moving group still present sideways every frame. The right flag moves a group
    /// left, the left flag moves it right, and with neither flag it drifts right. If both are set
    /// the two moves cancel, since they use the same speed. The flags live on GameManager and are
    /// cleared in Start.
    /// </summary>
    void Update()
    {
        if (GameObject.Find("CreateBox9"))
        {
            // Re-rolled every frame, so the motion varies between 0.9 and 1.5 units per second.
            speed1 = UnityEngine.Random.Range(0.9f, 1.5f);
            if (GameManager.Instance.rightcheck)
            {
                GameObject.Find("CreateBox9").transform.Translate(Vector3.left * Time.deltaTime * speed1);
            }

            if (GameManager.Instance.leftcheck)
            {
                GameObject.Find("CreateBox9").transform.Translate(Vector3.right * Time.deltaTime * speed1);
            }

            if (!GameManager.Instance.leftcheck && !GameManager.Instance.rightcheck)
            {
                GameObject.Find("CreateBox9").transform.Translate(Vector3.right * Time.deltaTime * speed1);
            }
        }
        if (GameObject.Find("CreateBox12"))
        {
            speed2 = UnityEngine.Random.Range(1.8f, 2f);
            if (GameManager.Instance.rightcheck1)
            {
                GameObject.Find("CreateBox12").transform.Translate(Vector3.left * Time.deltaTime*speed2);
            }

            if (GameManager.Instance.leftcheck1)
            {
                GameObject.Find("CreateBox12").transform.Translate(Vector3.right * Time.deltaTime * speed2);
            }

            if (!GameManager.Instance.leftcheck1 && !GameManager.Instance.rightcheck1)
            {
                GameObject.Find("CreateBox12").transform.Translate(Vector3.right * Time.deltaTime * speed2);
            }
        }

        if (GameObject.Find("CreateBox15"))
        {
            // Random.Range with int arguments excludes the maximum, so speed3 is always 3.
            speed3 = UnityEngine.Random.Range(3, 4);
            if (GameManager.Instance.rightcheck2)
            {
                GameObject.Find("CreateBox15").transform.Translate(Vector3.left * Time.deltaTime * speed3);
            }

            if (GameManager.Instance.leftcheck2)
            {
                GameObject.Find("CreateBox15").transform.Translate(Vector3.right * Time.deltaTime * speed3);
            }

            if (!GameManager.Instance.leftcheck2 && !GameManager.Instance.rightcheck2)
            {
                GameObject.Find("CreateBox15").transform.Translate(Vector3.right * Time.deltaTime * speed3);
            }
        }

        // Each time CountScore reaches 50, it resets and one of six praise texts is shown.
        // Range(0, 6) yields 0 to 5, one value per text.
        if (CountScore >= AmazingValue)
        {
            CountScore = 0;
            TextRandom = UnityEngine.Random.Range(0, 6);
            StartCoroutine(AmazingText());
        }
    }

    /// <summary>
    /// Shows the chosen text for 0.8 s, then turns all six off. This also clears a text left on by
    /// an earlier run that overlapped this one.
    /// </summary>
    IEnumerator AmazingText()
    {
        if (TextRandom == 0)
        {
            amazingText.SetActive(true);
            amazingText.GetComponent<Animation>().enabled = true;
        }
        if (TextRandom == 1)
        {
            fieryText.SetActive(true);
            fieryText.GetComponent<Animation>().enabled = true;
        }
        if (TextRandom == 2)
        {
            awesomeText.SetActive(true);
            awesomeText.GetComponent<Animation>().enabled = true;
        }
        if (TextRandom == 3)
        {
            greatText.SetActive(true);
            greatText.GetComponent<Animation>().enabled = true;
        }
        if (TextRandom == 4)
        {
            superText.SetActive(true);
            superText.GetComponent<Animation>().enabled = true;
        }
        if (TextRandom == 5)
        {
            brilliantText.SetActive(true);
            brilliantText.GetComponent<Animation>().enabled = true;
        }
        yield return new WaitForSeconds(0.8f);
        amazingText.SetActive(false);
        fieryText.SetActive(false);
        awesomeText.SetActive(false);
        greatText.SetActive(false);
        superText.SetActive(false);
        brilliantText.SetActive(false);
    }
}

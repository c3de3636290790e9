/*
 * Runs one play session of a boat game. Start reads the saved boat choice, control scheme and mode
 * from PlayerPrefs, then picks and places the boat and starts the timer coroutines. Update runs
 * only while time is not paused: it advances the clock, steers the boat from the accelerometer,
 * keeps the camera behind it and randomly spawns boosts, barrels, rocks, slopes and coins 200 to
 * 250 units ahead. OnGUI draws either the HUD or the pause, race-over or game-over panel. Flags
 * that coroutines set after fixed delays gate spawning and steering, and each spawned object is
 * destroyed by a coroutine seven seconds later. Static fields hold state shared with other
 * components and are reset in Start, because statics outlive a scene reload.
 */
using System;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// native_width and native_height form the 1280x800 reference layout; every Rect in OnGUI is
    /// written in these units and scaled by AutoResize.
    /// </summary>
    private float native_width = 1280; private float native_height = 800; public GUIStyle pauseBtn;
    public Texture coinBox;
    /// <summary>
    /// isGP is the pause flag; isRO and isGO are static so other components can raise them, while
    /// this class only reads them and clears them in Start. Only one of the three should be true
    /// for a panel to show, since each OnGUI branch requires the other two to be false.
    /// </summary>
    public Texture timeBox; public Texture scoreBox; public Texture highScoreBox; public Texture speedBox; public bool isGP; public static bool isRO; public static bool isGO; public GUIStyle coinText; public GUIStyle timeText; public GUIStyle scoreText; public GUIStyle highScoreText; public GUIStyle speedText; public Texture fadeTexture; public GUIStyle restartBtn; public GUIStyle menuBtn; public GUIStyle resumeBtn; public Texture pauseLogo; public Texture ROLogo; public Texture GOLogo; public Texture ROLogo2; public Texture ROLogo3; public GameObject ocean; public GameObject boat; public GameObject boat2; public GameObject boat3; public GameObject boat4; private Animator boatAnim; public static GameObject curBoat; public GUIStyle leftBtn; public GUIStyle rightBtn; public static bool turnLeft; public static bool turnRight; float newX;
    /// <summary>
    /// controlPriority and gameMode are copied from PlayerPrefs in Start; mode 1 has free steering
    /// with boosts and slopes, mode 2 adds coins, score, barrels, rocks and position clamping.
    /// </summary>
    public static int controlPriority; public static int gameMode; int boatLane = 2; int newBoatLane; public GameObject boost; public GameObject barrel; public GameObject coin; public GameObject coinGroup1; public GameObject coinGroup2; public GameObject coinGroup3; public GameObject slope;
    public GameObject rock;
    /// <summary>
    /// Each spawn handle stays non-null until its object is destroyed, which is what limits each
    /// kind of object to one at a time; coinCount and score are static and reset per session in
    /// Start.
    /// </summary>
    public GameObject rockObj; GameObject boostObj; GameObject barrelObj; GameObject slopeObj; public int coinLane; public int coinTimer; public bool coinTrig; public GameObject coinObj; public int coinRand; int coinDiv; public static int coinCount; int scoreDiv; int speed; int highScore; public static int finishNo; public static int score; 
    /// <summary>
    /// durationR is the scaled play time in seconds that drives the on-screen clock; it stops
    /// growing while Time.timeScale is 0.
    /// </summary>
    float startTimeR; float durationR; float secs; float seconds = 90;

    // Rivals
    public GameObject rival1; public GameObject rival2;
    public GameObject dock;
    public GameObject finishLine;
    public GUIStyle newButton;
    public bool newBtnTrig = true;

    public Texture loading; public Texture loadinglabel; public int loadingBool;
    public bool slopeTrig = true;
    public bool startTrig;
    /// <summary>
    /// accFac is set per boat in Start, rising from 6 for the first boat to 8.5 for the fourth.
    /// </summary>
    public static float accFac;
    private bool startDelay = true;
    public float accDiff;
    public Vector3 accInp;
    public static bool steerFlip;

    /// <summary>
    /// IsEn_Count and IsOnce make the game-over counter and the win message run once per scene,
    /// even though OnGUI is called several times per frame.
    /// </summary>
    public bool IsEn_Count;
    public bool IsOnce;

    public GUIStyle pos_1; public GUIStyle pos_2; public GUIStyle pos_3; public GUIStyle paused; public GUIStyle over;
    /// <summary>
    /// count is the number of game overs saved under the "Count" key; it is reset to 0 each time it
    /// reaches 3.
    /// </summary>
    public int count;
    public float xxx; public float yyy;

    public void Start()
    {
        // Restores the persisted game-over count so the every-third-game-over rule carries across
        // sessions.
        count = PlayerPrefs.GetInt("Count");

        // Time.timeScale is global and survives scene loads, so a reload entered from a paused
        // state would stay frozen without this.
        Time.timeScale = 1;
        steerFlip = false;

        // startTrig turns true after 5 seconds and startDelay turns false after 2, so steering in
        // mode 2 begins before most spawning does.
        StartCoroutine(SetStartFree());
        StartCoroutine(startDelayFree());

        // ridePref must be 1 to 4 for curBoat to be assigned here; everything after this in Start
        // and Update dereferences curBoat.
        if (PlayerPrefs.GetInt("ridePref") == 1)
        { boat.SetActive(true); curBoat = boat; accFac = 6; }
        if (PlayerPrefs.GetInt("ridePref") == 2)
        { boat2.SetActive(true); curBoat = boat2; accFac = 7; }
        if (PlayerPrefs.GetInt("ridePref") == 3)
        { boat3.SetActive(true); curBoat = boat3; accFac = 7.5f; }
        if (PlayerPrefs.GetInt("ridePref") == 4)
        { boat4.SetActive(true); curBoat = boat4; accFac = 8.5f; }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        // The loading flag is read from prefs and then cleared half a second later by
        // loadingFalse.
        loadingBool = PlayerPrefs.GetInt("loading");
        StartCoroutine(loadingFalse());

        // These statics keep their values from the previous run after a scene reload, so they are
        // cleared here before play begins.
        isGO = false;
        isRO = false;
        score = 0;
        coinCount = 0;
        finishNo = 0;
        // highScore keeps this loaded value for the whole session; Update compares the live score
        // against it.
        highScore = PlayerPrefs.GetInt("HScore");

        if (PlayerPrefs.GetInt("soundOff") == 0)
            GetComponent<AudioSource>().Play();

        controlPriority = PlayerPrefs.GetInt("control");
        gameMode = PlayerPrefs.GetInt("mode");

        // Mode 1 centres only the chosen boat on x = 0; mode 2 centres all four boats and freezes
        // yaw on the chosen one.
        if (gameMode == 1)
        {
            var boatPosX = curBoat.transform.position;
            boatPosX.x = 0;
            curBoat.transform.position = boatPosX;
        }
        if (gameMode == 2)
        {
            curBoat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY;
            var boatPosX = boat.transform.position;
            boatPosX.x = 0;
            boat.transform.position = boatPosX;
            var boat2PosX = boat2.transform.position;
            boat2PosX.x = 0;
            boat2.transform.position = boat2PosX;
            var boat3PosX = boat3.transform.position;
            boat3PosX.x = 0;
            boat3.transform.position = boat3PosX;
            var boat4PosX = boat4.transform.position;
            boat4PosX.x = 0;
            boat4.transform.position = boat4PosX;
        }

        // The second constraints assignment replaces the first, so the boat ends up with rotation
        // frozen on every axis.
        if (gameMode == 1 && controlPriority == 1)
        {
            // gyro steering
            curBoat.GetComponent<onscreen_steer>().enabled = false;
            curBoat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationY;
            curBoat.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }

        if (gameMode == 1 && controlPriority == 2)
        {
            curBoat.GetComponent<onscreen_steer>().enabled = true;
        }

        // Challenger Mode
        if (gameMode == 2)
        {
            dock.SetActive(true);
            StartCoroutine(coinStart());
            rival1.SetActive(false);
            rival2.SetActive(false);
            finishLine.SetActive(false);
        }

        startTimeR = Time.time;
    }

    public void Update()
    {
        // A timeScale of 0 means paused, so the clock, spawning, steering and camera all halt
        // together; resuming is handled in OnGUI.
        if (Time.timeScale != 0)
        {
            // Escape only pauses while no race-over or game-over panel is up, which keeps two
            // panels from overlapping.
            if (Input.GetKeyUp(KeyCode.Escape) && !isGO && !isRO)
            {
                isGP = true;
                Time.timeScale = 0;
            }
            durationR += Time.deltaTime;

            // The cast truncates rather than rounds, so a velocity of 12.9 shows as 12.
            speed = (int)curBoat.GetComponent<Rigidbody>().velocity.magnitude;


            if (gameMode == 2)
            {
                // coinDiv only counts frames where this condition holds, so while a lane is active
                // and no coin group exists, one coin spawns every fifth such frame in lane x =
                // -15, 0 or 15.
                if (coinTrig && coinObj == null)
                {
                    coinDiv++;
                    if (coinDiv % 5 == 0)
                    {
                        if (coinLane == 1)
                            Instantiate(coin, new Vector3(-15, 4, curBoat.transform.position.z + 200), Quaternion.identity);
                        if (coinLane == 2)
                            Instantiate(coin, new Vector3(0, 4, curBoat.transform.position.z + 200), Quaternion.identity);
                        if (coinLane == 3)
                            Instantiate(coin, new Vector3(15, 4, curBoat.transform.position.z + 200), Quaternion.identity);
                    }

                }
                // Clamping to x in [-22, 22] and z in [-30, 400000] keeps the mode-2 boat inside
                // the course; steering below stops pushing at ±21.5.
                float x = Mathf.Clamp(curBoat.transform.position.x, -22, 22);
                var boatPosX = curBoat.transform.position;
                boatPosX.x = x;
                curBoat.transform.position = boatPosX;
                float z = Mathf.Clamp(curBoat.transform.position.z, -30, 400000);
                var boatPosZ = curBoat.transform.position;
                boatPosZ.z = z;
                curBoat.transform.position = boatPosZ;
            }


            // Score is counted per frame, not per second: one point every fifth frame, so 60 fps
            // gives 12 points a second.
            scoreDiv++;

            if (gameMode == 2)
                if (scoreDiv % 5 == 0)
                    score += 1;

            // Integer Random.Range(1, 5) returns 1 to 4, so each spawn check that passes its other
            // conditions fires on about one frame in four. Spawn x comes from Range(-20, 20),
            // which gives -20 to 19.
            if (gameMode == 2)
                if (UnityEngine.Random.Range(1, 5) == 3 && boostObj == null && barrelObj == null && slopeObj == null && coinObj == null && startTrig)
                {
                    boostObj = (GameObject)Instantiate(boost, new Vector3(
                        UnityEngine.Random.Range(-20, 20), curBoat.transform.position.y + 7, curBoat.transform.position.z + 200), Quaternion.identity);
                    StartCoroutine(destroySpark(boostObj));
                }
            // Rocks and slopes share slopeTrig, which is cleared here and restored 3 seconds
            // later, so neither can spawn again within that window.
            if (gameMode == 2)
                if (UnityEngine.Random.Range(1, 5) == 2 && boostObj == null && barrelObj == null && coinObj == null && rockObj == null && slopeTrig && startTrig)
                {
                    slopeTrig = false;
                    StartCoroutine(setSlopeTrigFree());
                    rockObj = (GameObject)Instantiate(rock, new Vector3(
                        UnityEngine.Random.Range(-20, 20), 4, curBoat.transform.position.z + 200), Quaternion.identity);
                    StartCoroutine(destroySpark(rockObj));
                }
            // Coin groups only appear while coinTrig is on; one of the three group prefabs is
            // chosen with Range(1, 4).
            if (gameMode == 2)
                if (UnityEngine.Random.Range(1, 5) == 4 && boostObj == null && barrelObj == null && slopeObj == null && coinTrig && coinObj == null && startTrig)
                {
                    coinRand = UnityEngine.Random.Range(1, 4);
                    if (coinRand == 1)
                        coinObj = (GameObject)Instantiate(coinGroup1, new Vector3(
                            UnityEngine.Random.Range(-20, 20), 4, curBoat.transform.position.z + 200), Quaternion.identity);
                    if (coinRand == 2)
                        coinObj = (GameObject)Instantiate(coinGroup2, new Vector3(
                            UnityEngine.Random.Range(-20, 20), 4, curBoat.transform.position.z + 200), Quaternion.identity);
                    if (coinRand == 3)
                        coinObj = (GameObject)Instantiate(coinGroup3, new Vector3(
                            UnityEngine.Random.Range(-20, 20), 4, curBoat.transform.position.z + 200), Quaternion.identity);
                    // destroySpark also sets coinTrig back to true after 7 seconds, outside the
                    // coinStart/coinEnd timing.
                    StartCoroutine(destroySpark(coinObj));
                }

            // In mode 1 only boosts and slopes spawn; the mode-1 slope check below does not wait
            // for startTrig.
            if (gameMode == 1)
                if (UnityEngine.Random.Range(1, 5) == 1 && boostObj == null && barrelObj == null && slopeObj == null && coinObj == null && startTrig)
                {
                    boostObj = (GameObject)Instantiate(boost, new Vector3(
                        UnityEngine.Random.Range(-20, 20), curBoat.transform.position.y + 7, curBoat.transform.position.z + 200), Quaternion.identity);
                    StartCoroutine(destroySpark(boostObj));
                }
            // Because the checks run in order and read the handles just assigned, an object
            // spawned earlier in this frame blocks most of the later spawns.
            if (gameMode == 2)
                if (UnityEngine.Random.Range(1, 5) == 2 && boostObj == null && barrelObj == null && slopeObj == null && coinObj == null && startTrig && rockObj == null)
                {
                    barrelObj = (GameObject)Instantiate(barrel, new Vector3(
                        UnityEngine.Random.Range(-20, 20), 3.3f, curBoat.transform.position.z + 200), Quaternion.identity);
                    Debug.Log("barrel put");

                    StartCoroutine(destroyBarrel(barrelObj));
                }
            if (gameMode == 2)
                if (UnityEngine.Random.Range(1, 5) == 2 && boostObj == null && barrelObj == null && slopeObj == null && coinObj == null && slopeTrig && startTrig)
                {
                    slopeTrig = false;
                    StartCoroutine(setSlopeTrigFree());
                    // Slopes sit 250 ahead instead of 200, 3 units below the boat, turned 180
                    // degrees about Y.
                    slopeObj = (GameObject)Instantiate(slope, new Vector3(UnityEngine.Random.Range(-20, 20), curBoat.transform.position.y - 3, curBoat.transform.position.z + 250), Quaternion.Euler(0, -180, 0));
                    StartCoroutine(destroyBarrel(slopeObj));
                }
            if (gameMode == 1)
                if (UnityEngine.Random.Range(1, 5) == 3 && boostObj == null && barrelObj == null && slopeObj == null)
                {
                    slopeObj = (GameObject)Instantiate(slope, new Vector3(UnityEngine.Random.Range(-20, 20), curBoat.transform.position.y - 3, curBoat.transform.position.z + 250), Quaternion.Euler(0, -180, 0));
                    StartCoroutine(destroyBarrel(slopeObj));
                }


            if (gameMode == 2 || gameMode == 1)
            {
                // Camera: 
                var camPosZ = GameObject.FindWithTag("MainCamera").transform.position;
                camPosZ.z = curBoat.transform.position.z - 20;
                GameObject.FindWithTag("MainCamera").transform.position = camPosZ;

                // Quaternion components are compared here, not Euler angles, so this runs whenever
                // the y component is nonzero at all.
                if (curBoat.transform.rotation.y > 0 || curBoat.transform.rotation.y < 0)
                {
                    // The y component is eased toward 0 at a rate of 10 × deltaTime, and Normalize
                    // restores unit length after a single component was edited.
                    var bRotY = Mathf.Lerp(curBoat.transform.rotation.y, 0, 10 * Time.deltaTime);
                    var boatRotY = curBoat.transform.rotation;
                    boatRotY.y = bRotY;
                    boatRotY.Normalize();
                    curBoat.transform.rotation = boatRotY;
                }

                // gyro steering
                if ((gameMode == 2 && !startDelay) || gameMode == 1)
                {
                    accInp = Input.acceleration;
                    // After normalizing, x is the sideways share of the tilt direction, so the
                    // ±0.04 dead zone does not depend on how hard gravity reads.
                    accInp.Normalize();

                    if (accInp.x < -0.04f)
                    {
                        turnLeft = true;
                        turnRight = false;
                    }
                    if (accInp.x > 0.04f)
                    {
                        turnRight = true;
                        turnLeft = false;
                    }
                    // Readings of exactly ±0.04 are inside the dead zone.
                    if ((accInp.x >= -0.04f) && (accInp.x <= 0.04f))
                    {
                        turnRight = false;
                        turnLeft = false;
                    }

                    if (turnLeft || turnRight)
                    {
                        if (turnLeft)
                        {
                            if (curBoat.transform.position.x > -21.5f)
                            {
                                // The target of -60 or 60 lies well past the edge, so the Lerp
                                // step keeps a useful size. For example, x = 0.5 at 60 fps gives t
                                // ≈ 0.033, which moves a boat at 0 about 2 units toward 60 in one
                                // frame.
                                var boatPosX2 = Mathf.Lerp(curBoat.transform.position.x, -60,
                                Mathf.Abs(accInp.x) * 4 * Time.deltaTime);
                                var boatPos2 = curBoat.transform.position;
                                boatPos2.x = boatPosX2;
                                curBoat.transform.position = boatPos2;
                            }
                        }
                        if (turnRight)
                        {
                            if (curBoat.transform.position.x < 21.5f)
                            {
                                var boatPosX = Mathf.Lerp(curBoat.transform.position.x, 60,
                                Mathf.Abs(accInp.x) * 4 * Time.deltaTime);
                                var boatPos = curBoat.transform.position;
                                boatPos.x = boatPosX;
                                curBoat.transform.position = boatPos;
                            }
                        }
                    }
                }

                // highScore is never updated here, so once it is beaten the pref is rewritten
                // every frame with the current score.
                if (score > highScore)
                    PlayerPrefs.SetInt("HScore", score);
            }
        }
    }


    /// <summary>
    /// Waits 7 seconds of scaled time, so a pause delays it, then destroys the spawn and reopens
    /// coin spawning; it is used for boosts, rocks and coin groups.
    /// </summary>
    public System.Collections.IEnumerator destroySpark(GameObject other)
    {
        yield return new WaitForSeconds(7);
        Destroy(other);
        coinTrig = true;
    }
    /// <summary>
    /// Same 7-second delayed destroy without touching coinTrig; it is used for barrels and slopes.
    /// </summary>
    public System.Collections.IEnumerator destroyBarrel(GameObject other)
    {
        yield return new WaitForSeconds(7);
        Destroy(other);
    }


    public void OnGUI()
    {
        // Scales the GUI matrix so that 1280x800 coordinates fill the real screen; at 1920x1080
        // the scale is 1.5 by 1.35, which stretches non-uniformly.
        AutoResize((int)native_width, (int)native_height);
        // The HUD shows only when no panel is up; the pause button does the same as Escape in
        // Update.
        if (!isGP && !isGO && !isRO)
        {
            if (GUI.Button(new Rect(1165, 0, 96, 99.6f), string.Empty, pauseBtn))
            {
                isGP = true;
                Time.timeScale = 0;
            }
            // Timer

            GUI.DrawTexture(new Rect(1000, 100, 275.29412f, 84), timeBox);

            // The clock rounds durationR to whole seconds and prints minutes and seconds with zero
            // padding up to 08 : 59, then stays at 09 : 00. For example, 75.4 rounds to 75 and
            // falls in the 70–119 branch as "01 : 15", and 9.6 rounds to 10 and shows "00 : 10".
            if (Mathf.RoundToInt(durationR) < 10)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "00" + " : 0" + Mathf.RoundToInt(durationR), timeText);
            else if (Mathf.RoundToInt(durationR) >= 10 && Mathf.RoundToInt(durationR) < 60)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "00" + " : " + Mathf.RoundToInt(durationR), timeText);
            else if (Mathf.RoundToInt(durationR) == 60)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "01" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 60 && Mathf.RoundToInt(durationR) < 70)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "01" + " : 0" + Mathf.RoundToInt(durationR - 60), timeText);
            else if (Mathf.RoundToInt(durationR) >= 70 && Mathf.RoundToInt(durationR) < 120)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "01" + " : " + Mathf.RoundToInt(durationR - 60), timeText);
            else if (Mathf.RoundToInt(durationR) == 120)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "02" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 120 && Mathf.RoundToInt(durationR) < 130)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "02" + " : 0" + Mathf.RoundToInt(durationR - 120), timeText);
            else if (Mathf.RoundToInt(durationR) >= 130 && Mathf.RoundToInt(durationR) < 180)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "02" + " : " + Mathf.RoundToInt(durationR - 120), timeText);
            else if (Mathf.RoundToInt(durationR) == 180)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "03" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 180 && Mathf.RoundToInt(durationR) < 190)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "03" + " : 0" + Mathf.RoundToInt(durationR - 180), timeText);
            else if (Mathf.RoundToInt(durationR) >= 190 && Mathf.RoundToInt(durationR) < 240)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "03" + " : " + Mathf.RoundToInt(durationR - 180), timeText);
            else if (Mathf.RoundToInt(durationR) == 240)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "04" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 240 && Mathf.RoundToInt(durationR) < 250)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "04" + " : 0" + Mathf.RoundToInt(durationR - 240), timeText);
            else if (Mathf.RoundToInt(durationR) >= 250 && Mathf.RoundToInt(durationR) < 300)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "04" + " : " + Mathf.RoundToInt(durationR - 240), timeText);
            else if (Mathf.RoundToInt(durationR) == 300)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "05" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 300 && Mathf.RoundToInt(durationR) < 310)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "05" + " : 0" + Mathf.RoundToInt(durationR - 300), timeText);
            else if (Mathf.RoundToInt(durationR) >= 310 && Mathf.RoundToInt(durationR) < 360)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "05" + " : " + Mathf.RoundToInt(durationR - 300), timeText);
            else if (Mathf.RoundToInt(durationR) == 360)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "06" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 360 && Mathf.RoundToInt(durationR) < 370)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "06" + " : 0" + Mathf.RoundToInt(durationR - 360), timeText);
            else if (Mathf.RoundToInt(durationR) >= 370 && Mathf.RoundToInt(durationR) < 420)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "06" + " : " + Mathf.RoundToInt(durationR - 360), timeText);
            else if (Mathf.RoundToInt(durationR) == 420)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "07" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 420 && Mathf.RoundToInt(durationR) < 430)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "07" + " : 0" + Mathf.RoundToInt(durationR - 420), timeText);
            else if (Mathf.RoundToInt(durationR) >= 430 && Mathf.RoundToInt(durationR) < 480)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "07" + " : " + Mathf.RoundToInt(durationR - 420), timeText);
            else if (Mathf.RoundToInt(durationR) == 480)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "08" + " : 00", timeText);
            else if (Mathf.RoundToInt(durationR) > 480 && Mathf.RoundToInt(durationR) < 490)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "08" + " : 0" + Mathf.RoundToInt(durationR - 480), timeText);
            else if (Mathf.RoundToInt(durationR) >= 490 && Mathf.RoundToInt(durationR) < 540)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "08" + " : " + Mathf.RoundToInt(durationR - 480), timeText);
            else if (Mathf.RoundToInt(durationR) >= 540)
                GUI.Label(new Rect(1150 + 5, 133, 10, 10), "09" + " : 00", timeText);



            //Coin coin
            if (gameMode == 2)
            {
                GUI.DrawTexture(new Rect(1000, 175, 275.29412f, 84), coinBox);
                GUI.Label(new Rect(1150, 210, 10, 10), "" + coinCount, coinText);

                //Score
                GUI.DrawTexture(
                    new Rect(0, 100, 275.29412f, 84),
                    scoreBox);
                GUI.Label(new Rect(0 + 150, 135, 10, 10), "" + score, scoreText);


                // Speed
                GUI.DrawTexture(
                    new Rect(0, 175, 275.29412f, 84),
                    speedBox);
                GUI.Label(new Rect(0 + 150, 210, 10, 10), "" + speed, speedText);


                // High Score
                GUI.DrawTexture(
                    new Rect(0, 250, 275.29412f, 84),
                    highScoreBox);
                // The high score is read from PlayerPrefs on every OnGUI call, so it reflects the
                // write made in Update during the same session.
                GUI.Label(new Rect(0 + 150, 285, 10, 10), "" + PlayerPrefs.GetInt("HScore"), highScoreText);
            }

            if (gameMode == 1)
            {
                // Speed
                GUI.DrawTexture(
                    new Rect(0, 100, 275.29412f, 84),
                    speedBox);
                GUI.Label(new Rect(0 + 150, 135, 10, 10), "" + speed, speedText);
            }
        }


        // The pause panel's restart and menu buttons restore timeScale before loading, and resume
        // clears isGP, which lets Update run again.
        if (isGP && !isGO && !isRO)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fadeTexture);
            GUI.DrawTexture(new Rect(200, 180, 887, 541), pauseLogo);

            GUI.Label(new Rect(420, 280, 10, 10), "PAUSED", paused);
            if (GUI.Button(new Rect(390 - 40, 535 - 70, 184.61539f, 191.53847f), string.Empty, restartBtn))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Scene1");
            }

            if (GUI.Button(new Rect(790 - 40, 535 - 70, 184.61539f, 191.53847f), string.Empty, resumeBtn))
            {
                isGP = false;
                Time.timeScale = 1;
            }
            if (GUI.Button(new Rect(590 - 40, 535 - 70, 184.61539f, 191.53847f), string.Empty, menuBtn))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu");
            }
        }
        if (!isGP && !isGO && isRO)
        {
            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fadeTexture);

            // finishNo picks the result art: 1 is a win, 2 is second, and any value of 3 or more
            // shows third; 0 shows only the fade and buttons.
            if (finishNo == 1)
            {
                GUI.DrawTexture(new Rect(200, 180, 887, 541), ROLogo);
                GUI.Label(new Rect(380, 280, 10, 10), "YOU WON", pos_1);

                if (IsOnce == false)
                {
                    // Sends "call_uad" to the scene object named "Ads" on a win, once per scene
                    // thanks to IsOnce.
                    var adsObject = GameObject.Find("Ads");
                    adsObject.SendMessage("call_uad");
                    Debug.Log("ahoooooooooooooo");

                    IsOnce = true;

                }

            }
            if (finishNo == 2)
            {
                GUI.DrawTexture(new Rect(200, 180, 887, 541), ROLogo2);
                GUI.Label(new Rect(530, 280, 10, 10), "2ND", pos_2);
            }
            if (finishNo >= 3)
            {
                GUI.DrawTexture(new Rect(200, 180, 887, 541), ROLogo3);
                GUI.Label(new Rect(530, 280, 10, 10), "3RD", pos_3);
            }


            if (GUI.Button(new Rect(640 - 190, 535 - 70, 184.61539f, 191.53847f), string.Empty, restartBtn))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Scene1");
            }

            if (GUI.Button(new Rect(840 - 190, 535 - 70, 184.61539f, 191.53847f), string.Empty, menuBtn))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Menu");
            }
        }
        if (!isGP && isGO && !isRO)
        {
            Debug.Log("over .....");


            // The game-over count is bumped and saved only on the first OnGUI pass of this game
            // over, not on every repaint.
            if (IsEn_Count == false)
            {

                count++;
                PlayerPrefs.SetInt("Count", count);
                Debug.Log("qqqqqqqqqqqqqqqqqqqqqq ....." + count);

                IsEn_Count = true;

            }

            GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fadeTexture);
            GUI.DrawTexture(new Rect(200, 180, 887, 541), GOLogo);
            GUI.Label(new Rect(320, 280, 10, 10), "GAME OVER", over);


            if (GUI.Button(new Rect(490 - 40, 535 - 70, 184.61539f, 191.53847f), string.Empty, restartBtn))
            {
                Time.timeScale = 1;
                Application.LoadLevel("Scene1");
            }


            if (GUI.Button(new Rect(590 + 60, 535 - 70, 184.61539f, 191.53847f), string.Empty, menuBtn))
            {

                Time.timeScale = 1;
                Application.LoadLevel("Menu");
            }

            // On the third game over, counted across sessions, the ad message is sent and the
            // saved count starts over at 0.
            if (count >= 3)
            {
                var adsObject1 = GameObject.Find("Ads");
                adsObject1.SendMessage("call_uad");
                Debug.Log("addddddd ....." + count);
                count = 0;
                PlayerPrefs.SetInt("Count", count);
            }
        }
    }
    /// <summary>
    /// The ratio is actual screen size over reference size per axis, with z left at 1, so GUI Rects
    /// keep their layout proportions.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1f));
    }

    /// <summary>
    /// coinStart and coinEnd call each other without end: after 4 to 7 seconds coins turn on in a
    /// random lane from 1 to 3, then after 3 to 4 seconds they turn off, and the cycle repeats.
    /// </summary>
    public System.Collections.IEnumerator coinStart()
	{
        	yield return new WaitForSeconds(UnityEngine.Random.Range(4,8));  //Activate after x seconds
            coinTrig = true;
            coinLane = UnityEngine.Random.Range(1,4);
            StartCoroutine(coinEnd()); //Start
		}

    public System.Collections.IEnumerator coinEnd()
	{
			yield return new WaitForSeconds(UnityEngine.Random.Range(3,5)); //Deactivate after x seconds
            coinTrig = false;
            StartCoroutine(coinStart()); //Start
		}

	/// <summary>
	/// trig is a static flag that SetTrigFree sets back to true.
	/// </summary>
	public static bool trig = true;

    /// <summary>
    /// After half a second, sets trig to true and clears both turn flags.
    /// </summary>
    public System.Collections.IEnumerator SetTrigFree()
            {
			    yield return new WaitForSeconds(0.5f);
			    trig =true;
                turnLeft = false;
                turnRight= false;
            }


    /// <summary>
    /// Clears the loading flag half a second after Start, both in the field and in the saved pref.
    /// </summary>
    public System.Collections.IEnumerator loadingFalse()
	{
			yield return new WaitForSeconds(0.5f);
            loadingBool = 0;
			PlayerPrefs.SetInt("loading", 0);
		}

    /// <summary>
    /// Reopens the shared rock/slope gate 3 seconds after either one spawns.
    /// </summary>
    public System.Collections.IEnumerator setSlopeTrigFree()
    {
        yield return new WaitForSeconds(3);
        slopeTrig = true;
    }


    /// <summary>
    /// startTrig gates every spawn except the mode-1 slope, holding them off for the first 5
    /// seconds.
    /// </summary>
    public System.Collections.IEnumerator SetStartFree()
    {
        yield return new WaitForSeconds(5);
        startTrig = true;
    }

    /// <summary>
    /// Holds back accelerometer steering in mode 2 for the first 2 seconds.
    /// </summary>
    public System.Collections.IEnumerator startDelayFree()
    {
        yield return new WaitForSeconds(2);
        startDelay = false;
    }
}

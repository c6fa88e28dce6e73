/*
 * Runs a single combat flight and its return to base. init sets day or night lighting, spawns the
 * player aircraft and up to eight enemies from enemyAIList, and prepares the HUD; Update then
 * drives the camera, HUD readouts, landing guides, alarms and wind sounds every frame. When
 * enemyDestroyed is called, it tops the enemies back up and, once none remain alive, redirects the
 * flight to the spawn airport. getTarget hands out locked enemies in turn, while restart and end
 * tear the flight down. Shared objects are reached through Main.instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionObject : MonoBehaviour {

    /// <summary>
    /// Used as the aircraft's maximum fuel time when above 0; otherwise the aircraft keeps its own
    /// value.
    /// </summary>
    public float timer = 60f;
    public Aircraft aircraft;
    public AirportData spawnAirport;
    public AirportData targetAirport;
    public int spawnAirportID;
    public int targetAirportID;
    /// <summary>
    /// Seconds of flight before the engine fails. init copies it to _emergencyTimer, and 0 or less
    /// means the failure never triggers.
    /// </summary>
    public float emergencyTimer = 0;
    public bool isDay = true;
    public string missionDesc;
    public int cameraMode = 0;
    public int flightRequirement = 0;
    public int flightReward = 0;
    public int flightBonus = 0;
    public int weather = Weather.CLEAR;
    public GameObject customObject;
    GameObject addedObject;
    bool inMission = false;
    tk2dCamera m_camera;
    void Start()
    {
        // Computes the static HUD scale factors from the UI camera's target and native
        // resolutions. The larger ratio is scaled down to match the smaller one, rounded to a
        // whole pixel. For a 1024x768 target on 960x640 native, the ratios are 1.0667 and 1.2;
        // then round(640 * 1.0667) = 683, 683 / 768 = 0.889 and 1.2 * 0.889 ≈ 1.067, so both axes
        // share one scale. Being static, the results are shared by every mission.
        m_camera = Main.instance.UICam;

        m_fDivX = m_camera.TargetResolution.x / m_camera.NativeResolution.x;
        m_fDivY = m_camera.TargetResolution.y / m_camera.NativeResolution.y;

        if (m_fDivX > m_fDivY)
        {
            float fittedSize = Mathf.Round(m_camera.NativeResolution.x * m_fDivY);
            float scale = fittedSize / m_camera.TargetResolution.x;
            m_fDivX = m_fDivX * scale;

        }
        else
        {
            float fittedSize = Mathf.Round(m_camera.NativeResolution.y * m_fDivX);
            float scale = fittedSize / m_camera.TargetResolution.y;
            m_fDivY = m_fDivY * scale;
        }
    }

    /// <summary>
    /// Working copy of emergencyTimer that Update counts down, so each init starts again from the
    /// full value.
    /// </summary>
    float _emergencyTimer;
    bool spawnRing = true;
    List<bonusRing> rings = new List<bonusRing>();
    bool updateWheelApproach = false;
    List<enemyJet> enemies = new List<enemyJet>();
    bool attachMode = false;
    public float forceShake = 0f;
    bool approachAirportChat = true;
    bool touchDownAirportChat = true;
    public float forceWheelTimer;
    float flashWheelTimer;
    bool flashWheelState = true;
    bool insideTarget = true;
    float beepDelay;
    /// <summary>
    /// Set by init when there is no target airport; enemyDestroyed then keeps appending enemies to
    /// the list.
    /// </summary>
    bool infiniteWave;
    /// <summary>
    /// Divisors, set by Start, that turn a pixel offset from the screen centre into HUD units.
    /// </summary>
    public static float m_fDivX = 1;
    public static float m_fDivY = 1;
    // init mission
    public void init()
    {
        // Day and night each set the sun intensity, fog colour and skybox, and further down the
        // night lights object.
        if (isDay)
        {
            Main.instance.gameScreen.sun.intensity = 0.31f;
            RenderSettings.fogColor = Color.white;
            
            RenderSettings.skybox = Main.instance.gameScreen.daySky;
        }
        else
        {
            Main.instance.gameScreen.sun.intensity = 0.2f;
            RenderSettings.fogColor = Color.black;
            
            RenderSettings.skybox = Main.instance.gameScreen.nightSky;
        }

        // Replaces any custom object left from an earlier init, so restart does not stack copies;
        // the new one is parented to this mission and is destroyed with it.
        if (addedObject != null)
        {
            Destroy(addedObject);
        }
        if (customObject != null)
        {
            addedObject = (GameObject)Instantiate(customObject);
            addedObject.transform.parent = transform;
        }

        forceShake = 0;
        flightBonus = 0;
        dragCam = dragCamTarget = Vector3.zero;
        approachAirportChat = touchDownAirportChat = true;
        
        // A fresh aircraft each time; restart destroys the old one before calling init again.
        aircraft = (Aircraft)Instantiate(Main.instance.gameScreen.jetFighter);
        if (timer > 0) {
            aircraft.fuelTimeMax = timer;
        }
        aircraft.init();
        // Spawns 50 units to the right of the spawn airport anchor at a fixed altitude of 80,
        // facing the spawn point's rotation. _camLook starts there so the smoothed camera does not
        // swing in from an old position.
        Vector3 aircraftPos = spawnAirport.anchor.position;
        aircraftPos += spawnAirport.anchor.transform.right * 50f;
        aircraftPos.y = 80f;
        aircraft.transform.rotation = spawnAirport.spawnPos.rotation;
        aircraft.transform.position = aircraftPos;
        _camLook = aircraftPos;
        
        

        Main.instance.gameScreen.HUD.init();

        insideTarget = true;
        Main.instance.gameScreen.HUD.marker.SetSprite(4);
        inMission = true;
        updateWheelApproach = false;
        // Per-flight state is reset here because init also runs from restart.
        _emergencyTimer = emergencyTimer;
        forceWheelTimer = 0;

        Main.instance.weather.initWeather(weather);
        foreach (WeatherPoint wp in Main.instance.gameScreen.weatherPoints)
        {
            wp.init();
        }

        // A null target airport makes this a free flight, which switches on the endless enemy wave
        // below.
        freeFlight = targetAirport == null;

        if (isDay) {
            Main.instance.nightLightsOrigin.SetActive(false);
        } else {
            Main.instance.nightLightsOrigin.SetActive(true);
        }


        

        if (freeFlight) {
            infiniteWave = true;
        } else {

        }

        // Enemies left from a previous run are destroyed before the first wave is spawned.
        for (int z = 0; z < enemies.Count; z++)
        {
            if (enemies[z] != null)
            {
                enemies[z].destroy();
            }
        }
        enemies.Clear();

        // At most 8 enemies fly at once. With 11 entries in enemyAIList, entries 0 to 7 are
        // spawned, enemySpawnNum ends at 8 and enemyCount reports all 11.
        enemySpawnNum = 0;
        enemySpawnTotal = enemyAIList.Count;
        for (int z = 0; z < Mathf.Min(8, enemySpawnTotal); z++) {
            addEnemy(enemyAIList[enemySpawnNum]);
            enemySpawnNum++;
        }
        enemyCount = enemyAIList.Count;

        // Whatever the target, the flight starts in combat mode. freeFlight is forced true, and
        // the airport navigation HUD stays hidden until enemyDestroyed reports victory and
        // switches it back on.
        freeFlight = true;
        Main.instance.gamePad.gameObject.SetActive(true);
        Main.instance.gameScreen.HUD.missileButton.SetActive(true);
        Main.instance.gameScreen.HUD.airportHeightObject.gameObject.SetActive(false);
        Main.instance.gameScreen.HUD.marker.gameObject.SetActive(false);
        Main.instance.gameScreen.HUD.autoLand.SetActive(false);
        Main.instance.gameScreen.HUD.returnBase.gameObject.SetActive(false);
        Main.instance.gameScreen.HUD.aircraftGuide.gameObject.SetActive(false);
        Main.instance.gameScreen.HUD.airportGuide.gameObject.SetActive(false);
        Main.instance.gameScreen.HUD.autoPilotBut.SetActive(false);

        Main.instance.gameScreen.setupGameScreen();

        // Caches the LevelEndHide objects found now, so that restart can reactivate them before
        // starting again. FindObjectsOfType returns only active ones.
        tempObjects = FindObjectsOfType<LevelEndHide>();


    }

    //returns the added enemy
    public enemyJet addEnemy(int AI)
    {
        // Places the enemy in a random horizontal direction, 3000 to 5499 units from the player
        // (the integer Random.Range excludes its maximum). Its height is 100 to 499, and it is
        // turned to face the player.
        Vector2 addVec = Random.insideUnitCircle.normalized * Random.Range(3000, 5500);
        Vector3 newVec = aircraft.transform.position;
        newVec.x += addVec.x;
        newVec.y = Random.Range(100, 500);
        newVec.z += addVec.y;
        enemyJet newEnemy = (enemyJet)Instantiate(Main.instance.enemy);
        newEnemy.setAI(AI);
        newEnemy.transform.position = newVec;
        newEnemy.transform.LookAt(aircraft.transform.position);
        enemies.Add(newEnemy);
        return newEnemy;
    }

    /// <summary>
    /// Destroys every remaining enemy, the aircraft and this mission's own object. Main calls it
    /// before replacing activeMission.
    /// </summary>
    public void end()
    {
        for (int z = 0; z < enemies.Count; z++) {
            if (enemies[z] != null) {
                enemies[z].destroy();
            }
        }
        Destroy(aircraft.gameObject);
        Destroy(gameObject);
    }

    int fireQueue;
    public int enemyCount;
    public List<int> enemyAIList;
    int enemySpawnNum;
    int enemySpawnTotal;
    Vector3 _camLook;
    public void enemyDestroyed() {
        // Recounts living enemies. The backward loop lets RemoveAt drop destroyed entries without
        // skipping any. Enemies still in the list with health 0 or less count as down but keep
        // their slot.
        bool victory = true;

        enemyCount = 0;
        for (int z = enemies.Count - 1; z > -1; z--) {
            if (enemies[z] == null) {
                enemies.RemoveAt(z);
            } else if (enemies[z].health > 0) {
                victory = false;
                enemyCount++;
            }
        }

        // In an endless wave, once enemySpawnNum has reached the current enemy count, a random AI
        // id from 1 to 5 is appended and spawning restarts from the top of the list, so this call
        // cannot end in victory.
        if (infiniteWave && enemySpawnNum > enemies.Count - 1)
        {
            enemyAIList.Add(Random.Range(1, 6));
            enemySpawnNum = 0;
            victory = false;
        }

        // Refills up to 8 enemies from the next unused entries. With enemySpawnNum 8, 5 enemies in
        // the list and 11 entries, spawnUntil is 11 and entries 8, 9 and 10 are spawned; the
        // number of entries caps the loop.
        if (enemies.Count < 8)
        {
            int spawnUntil = enemySpawnNum + 8 - enemies.Count;
            for (int x = enemySpawnNum; x < Mathf.Min(spawnUntil, enemyAIList.Count); x++)
            {
                addEnemy(enemyAIList[enemySpawnNum]);
                enemySpawnNum++;
                enemyCount++;
            }
        }

        // Victory turns the flight into a return to the spawn airport. Setting freeFlight false
        // lets Update run the airport navigation, and its HUD elements are shown.
        if (victory)
        {
            Main.instance.gameScreen.HUD.updateCatChat("Sky is clear, back to the base!", Hud.NORMAL);
            freeFlight = false;
            targetAirport = spawnAirport;
            Main.instance.gameScreen.HUD.autoLand.SetActive(true);
            Main.instance.gameScreen.HUD.returnBase.gameObject.SetActive(true);
            Main.instance.gameScreen.HUD.airportHeightObject.gameObject.SetActive(true);
            Main.instance.gameScreen.HUD.marker.gameObject.SetActive(true);
        }
    }

    LevelEndHide[] tempObjects;

    /// <summary>
    /// Restores the LevelEndHide objects cached by init, then rebuilds the flight on this same
    /// mission object; init itself clears the old enemies.
    /// </summary>
    public void restart() {
        foreach (LevelEndHide obj in tempObjects)
        {
            if (obj != null)
            {
                obj.gameObject.SetActive(true);
            }
        }

        Destroy(aircraft.gameObject);
        init();
    }
	
    /// <summary>
    /// Round-robin over locked enemies. Null entries are dropped first; the search then starts at
    /// fireQueue modulo the count and stores the index after the hit, so repeated calls cycle. With
    /// 3 enemies and fireQueue 4 it starts at index 1; if that one is locked, it is returned and
    /// the next call starts at index 2. Returns null when none is locked.
    /// </summary>
    public Transform getTarget()
    {
        int targetNum = fireQueue;
        int AICount = enemies.Count;
        int count = 0;
        for (int x = AICount - 1; x > -1; x--)
        {
            if (enemies[x] == null) {
                enemies.RemoveAt(x);
            }
        }
        AICount = enemies.Count;
        if (AICount > 0){
            for (; count < AICount; count++)
            {
                enemyJet enemyAircraft = enemies[targetNum % enemies.Count];
                targetNum++;
                if (enemyAircraft.isLocked)
                {
                    fireQueue = targetNum;
                    return enemyAircraft.transform;
                }
            }
        }
        return null;
    }
    float vertShift, horiShift, resetTimer;
    public bool freeFlight;
    void Update() {
        // Nothing runs until init has set up the aircraft.
        if (inMission) {
            if (aircraft.state == Aircraft.NORMAL) {
                bool isCamAttached = false;
                Vector3 camPos;
                Transform lookTarget;
                int camState = Main.instance.gameScreen.cameraMode;
                // While forceWheelTimer runs, the landing camera overrides the player's camera
                // choice.
                if (forceWheelTimer > 0)
                {
                    forceWheelTimer -= Time.deltaTime;
                    camState = GameScreen.LANDING_CAMERA;
                }

                // Only the back camera follows the aircraft's own attachMode and allows the
                // autopilot drag below; the cockpit and landing views are always attached.
                switch (camState) {
                    case GameScreen.BACK_CAMERA:
                        camPos = aircraft.cameraAnchor.position;
                        lookTarget = aircraft.lookAnchor;
                        attachMode = aircraft.attachMode;
                        isCamAttached = true;
                        break;
                    case GameScreen.COCKPIT_CAMERA:
                        camPos = aircraft.cockpitAnchor.position;
                        lookTarget = aircraft.cockpitAnchor.transform;
                        attachMode = true;
                        break;
                    default:
                        camPos = aircraft.landingAnchor.position;
                        lookTarget = aircraft.landingAnchor.transform;
                        attachMode = true;
                        break;
                }

                // An attached camera copies its target's rotation. A detached one looks at
                // _camLook, which moves 55% of the way to the target each frame, so the smoothing
                // depends on frame rate.
                if (attachMode)
                {
                    Main.instance.gameCam.transform.position = camPos;
                }
                else
                {
                    Main.instance.gameCam.transform.position = camPos;
                    _camLook = Vector3.Lerp(_camLook, lookTarget.position, 0.55f);
                }

                // forceShake is a countdown in seconds. Attached cameras get up to 0.3 degrees of
                // random tilt, and detached ones aim at a point jittered by shakeMagnitude.
                if (forceShake > 0)
                {
                    if (attachMode)
                    {
                        Main.instance.gameCam.transform.rotation = lookTarget.rotation;
                        Main.instance.gameCam.transform.Rotate(Main.instance.gameCam.transform.right * Random.Range(-0.3f, 0.3f) + Main.instance.gameCam.transform.up * Random.Range(-0.3f, 0.3f));
                    }
                    else {
                        Main.instance.gameCam.transform.LookAt(_camLook + Random.insideUnitSphere * aircraft.shakeMagnitude);
                    }
                    forceShake -= Time.deltaTime;
                }
                else
                {
                    if (attachMode)
                    {
                        Main.instance.gameCam.transform.rotation = lookTarget.rotation;
                    }
                    else
                    {
                        Main.instance.gameCam.transform.LookAt(_camLook);
                    }
                }

                // On autopilot the player can look around by dragging. Each moved touch adds a
                // fifth of its pixel delta, clamped to 35 degrees either way, and holds the view
                // for 5 seconds. After that the offset shrinks by 1% per frame, and dragCam eases
                // toward it before being applied on top of the rotation set above.
                if (aircraft.autoPilot && isCamAttached)
                {
                    if (Input.touchCount > 0)
                    {
                        Touch touch = Input.GetTouch(0);
                        if (touch.phase == TouchPhase.Moved)
                        {
                            horiShift = Mathf.Clamp(horiShift + touch.deltaPosition.x / 5, -35, 35);
                            vertShift = Mathf.Clamp(vertShift + touch.deltaPosition.y / 5, -35, 35);
                            resetTimer = 5;
                        }
                    }

                    if (resetTimer <= 0)
                    {
                        horiShift *= 0.99f;
                        vertShift *= 0.99f;
                    }
                    else
                    {
                        resetTimer -= Time.deltaTime;
                    }

                    dragCamTarget =  Vector3.up * horiShift - Vector3.right * vertShift;
                    dragCam = Vector3.Lerp(dragCam, dragCamTarget, Time.deltaTime);
                    Main.instance.gameCam.transform.Rotate(dragCam);
                }
            }
            else if (aircraft.state == Aircraft.FALLING)
            {
                // While falling, the camera eases toward a point 3 units above the chase anchor,
                // with twice the normal shake.
                Vector3 camPos = aircraft.cameraAnchor.position;
                camPos.y += 3;
                Main.instance.gameCam.transform.position = Vector3.Lerp(Main.instance.gameCam.transform.position, camPos, 0.8f);
                Main.instance.gameCam.transform.LookAt(aircraft.lookAnchor.position + Random.insideUnitSphere * aircraft.shakeMagnitude * 2);
            }
            else if (aircraft.state == Aircraft.COMPLETE)
            {
                // After completion the camera sits above and beside the aircraft, at distances
                // scaled by airportDetectionRange, and sways its aim with two slow sine waves.
                Main.instance.gameCam.transform.position = aircraft.transform.position + (Vector3.up * aircraft.airportDetectionRange * 0.25f) + (Vector3.right * aircraft.airportDetectionRange * 0.15f);
                Main.instance.gameCam.transform.LookAt(aircraft.transform.position + Main.instance.gameCam.transform.right * Mathf.Sin(camWinX) * 3f + Main.instance.gameCam.transform.up * Mathf.Sin(camWinY) * 3f);
                camWinX += Time.deltaTime * 0.3f;
                camWinY += Time.deltaTime * 0.1f;
            }

            // Attached views counter-rotate the ground line against the camera's roll; detached
            // views tilt the guide line with the model's roll instead.
            if (attachMode)
            {
                Main.instance.gameScreen.HUD.groundLine.transform.rotation = Quaternion.Euler(0, 0, -Main.instance.gameCam.transform.localEulerAngles.z);
                Main.instance.gameScreen.HUD.guideLine.transform.rotation = Quaternion.identity;
            }
            else
            {
                Main.instance.gameScreen.HUD.groundLine.transform.rotation = Quaternion.identity;
                Main.instance.gameScreen.HUD.guideLine.transform.rotation = Quaternion.Euler(0, 0, aircraft.model.transform.localEulerAngles.z);
            }

            Vector3 _groundLinePos = Main.instance.gameScreen.HUD.transform.position;
            // The ground line drops as the nose rises: pitching up 30 degrees gives a forward.y of
            // 0.5 and a line height of -2.5.
            _groundLinePos.y = -aircraft.model.transform.forward.y * 5;
            Main.instance.gameScreen.HUD.groundLine.transform.position = _groundLinePos;


            float altitude = aircraft.transform.position.y;
            Main.instance.gameScreen.HUD.altitudeTxt.text = ((int)altitude).ToString();
            // inDanger counts down in seconds. While it runs, the alarm repeats faster the lower
            // the aircraft flies: every altitude / 1000 seconds, clamped to 0.1 to 1, so every 0.3
            // s at 300 and every second above 1000.
            if (aircraft.inDanger > 0)
            {
                aircraft.inDanger -= Time.deltaTime;
                if (beepDelay <= 0)
                {
                    Main.instance.soundHandler.playAudio(Main.instance.soundHandler.alarm, Vector3.zero);
                    beepDelay = Mathf.Clamp(altitude / 1000f, 0.1f, 1f);
                    
                }
                else
                {
                    beepDelay -= Time.deltaTime;
                }
            }

            float velocity = aircraft.rigidbody.velocity.magnitude;
            // Speed is shown as 15 times the rigidbody's velocity.
            Main.instance.gameScreen.HUD.speedTxt.text = ((int)(velocity * 15)).ToString();

            if (freeFlight) {
                

            } else {
                // Altitude relative to the target airport's anchor, green at or above it and red
                // below.
                Vector3 airportVector = aircraft.transform.position - targetAirport.anchor.position;
                Main.instance.gameScreen.HUD.altitudeAirportTxt.text = ((int)airportVector.y).ToString();
                if (airportVector.y >= 0)
                {
                    Main.instance.gameScreen.HUD.altitudeAirportTxt.color = Color.green;
                }
                else
                {
                    Main.instance.gameScreen.HUD.altitudeAirportTxt.color = Color.red;
                }
                // Distance still outside the airport's detection range, or 0 once inside it.
                float airportDistance = Mathf.Max(0, airportVector.magnitude - aircraft.airportDetectionRange);
                Vector3 targetPos = Main.instance.gameCam.WorldToScreenPoint(targetAirport.anchor.position);

                // Converts the airport's screen position to HUD units: the pixel offset from the
                // screen centre, divided by the Start scale and by 100. At 1024 pixels wide, a
                // point at x 712 is 200 pixels right of centre and, with a scale of 1, becomes 2.
                targetPos.x = (targetPos.x - Screen.width / 2) / m_fDivX / 100f;
                targetPos.y = (targetPos.y - Screen.height / 2) / m_fDivY / 100f;

                bool insideArea = true;

                // A negative z means the airport is behind the camera; the marker is then pushed
                // downward and treated as off screen.
                if (targetPos.z < 0)
                {
                    targetPos.y = targetPos.z;
                    insideArea = false;
                }
                else
                {
                    
                }
                targetPos.z = 0;

                // The marker stays within a radius of 1.5: a position of (2, 0) becomes (1.5, 0)
                // and counts as off screen, which turns the marker into an arrow.
                if (insideArea)
                {
                    if (targetPos.magnitude > 1.5f)
                    {
                        targetPos.Normalize();
                        targetPos *= 1.5f;
                        insideArea = false;
                    }
                }
                else
                {
                    targetPos.Normalize();
                    targetPos *= 1.5f;
                }

                Main.instance.gameScreen.HUD.marker.transform.position = targetPos;
                targetPos.y += 0.4f;
                Main.instance.gameScreen.HUD.returnBase.transform.position = targetPos;

                // Sprites change only when the on-screen state flips, not every frame.
                if (insideArea != insideTarget)
                {
                    insideTarget = insideArea;
                    if (insideTarget)
                    {
                        Main.instance.gameScreen.HUD.marker.transform.rotation = Quaternion.identity;
                        Main.instance.gameScreen.HUD.marker.SetSprite(4);
                    }
                    else
                    {
                        Main.instance.gameScreen.HUD.marker.SetSprite(7);
                    }
                }


                // The landing guides show only while the airport is on screen, the wheels are down
                // and the aircraft is within twice the detection range of the anchor, since
                // airportDistance already subtracts that range once.
                bool _updateWheelApproach = false;
                if (insideTarget)
                {
                    if (airportDistance <= aircraft.airportDetectionRange && aircraft.wheelDown)
                    {
                        _updateWheelApproach = true;
                    }
                    
                }
                else
                {
                    // The arrow sprite turns towards the airport.
                    Main.instance.gameScreen.HUD.marker.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg);
                }

                if (_updateWheelApproach != updateWheelApproach) {
                    updateWheelApproach = _updateWheelApproach;
                    Main.instance.gameScreen.HUD.aircraftGuide.gameObject.SetActive(updateWheelApproach);
                    Main.instance.gameScreen.HUD.airportGuide.gameObject.SetActive(updateWheelApproach);
                }

                if (updateWheelApproach) {
                    // The wheels' height above the anchor over 200, clamped to ±2, moves the two
                    // guides in mirror image: 100 units up gives 0.5 and -0.5, and they meet at
                    // ground level.
                    float distanceToGround = Mathf.Clamp((aircraft.wheelPos.position.y - targetAirport.anchor.position.y) / 200, -2, 2);

                    Vector3 pos = Vector3.zero;
                    pos.y = distanceToGround;
                    Main.instance.gameScreen.HUD.aircraftGuide.transform.position = pos;

                    pos.y = -distanceToGround;
                    Main.instance.gameScreen.HUD.airportGuide.transform.position = pos;
                }

                // The emergency countdown runs only while airborne and fires engineFailed once,
                // when it first reaches zero.
                if (!aircraft.isLanded && _emergencyTimer > 0) {
                    _emergencyTimer -= Time.deltaTime;
                    if (_emergencyTimer <= 0) {
                        aircraft.engineFailed();
                    }
                }

                if(aircraft.state == Aircraft.NORMAL){
                    // Inside the detection range the gear text is green with the wheels down and
                    // red with them up; the approach announcement plays once per init.
                    if (airportDistance <= 0)
                    {
                        if (!aircraft.fixedWheel)
                        {
                            if (aircraft.wheelDown)
                            {
                                Main.instance.gameScreen.HUD.landingGearStateTxt.color = Color.green;
                            }
                            else
                            {
                                Main.instance.gameScreen.HUD.landingGearStateTxt.color = Color.red;
                            }
                        }
                        if (approachAirportChat) {
                            Main.instance.gameScreen.HUD.updateCatChat("Pilot!, We are approaching " + targetAirport.locationName + ", Prepare for landing!", Hud.ANNOUNCE);
                            approachAirportChat = false;
                        }
                    }
                    else if (!aircraft.isLanded && !aircraft.fixedWheel)
                    {
                        // Outside the range, lowered wheels make the gear text flash red by
                        // toggling its alpha every 0.2 seconds; raised wheels show green.
                        if (aircraft.wheelDown)
                        {
                            Color wheelColor = Color.red;
                            if (flashWheelState)
                            {

                            }
                            else
                            {
                                wheelColor.a = 0;
                            }
                            if (flashWheelTimer < 0) {
                                flashWheelState = !flashWheelState;
                                flashWheelTimer = 0.2f;
                            }
                            else {
                                flashWheelTimer -= Time.deltaTime;
                            }

                            Main.instance.gameScreen.HUD.landingGearStateTxt.color = wheelColor;
                        }
                        else
                        {
                            Main.instance.gameScreen.HUD.landingGearStateTxt.color = Color.green;
                        }
                    }
                    // Touchdown is announced once, and only when the airport landed at has the
                    // target's location name.
                    if (touchDownAirportChat && aircraft.isLanded && aircraft.arrivingAirport != null && targetAirport.locationName == aircraft.arrivingAirport.locationName)
                    {
                        Main.instance.gameScreen.HUD.updateCatChat("Touchdown!", Hud.NORMAL);
                        touchDownAirportChat = false;
                    }
                }
            }

            Vector3 lowWindPos = Main.instance.gameCam.transform.position;
            // The low wind source follows the camera but stays between heights 100 and 550. Its
            // pitch is speed / 200 clamped to 0.8 to 2.2, so a speed of 300 gives 1.5.
            lowWindPos.y = Mathf.Clamp(lowWindPos.y, 100, 550);
            Main.instance.soundHandler.lowWind.transform.position = lowWindPos;

            Main.instance.soundHandler.lowWind.pitch = Mathf.Clamp(velocity / 200, 0.8f, 2.2f);

            // Engine pitch follows the fraction of maximum forward speed, clamped to 0.7 to 1.3,
            // and its volume tracks the sfx setting.
            aircraft.engineSound.pitch = Mathf.Clamp(velocity / aircraft.maxFowardSpeed, 0.7f, 1.3f);
            aircraft.engineSound.volume = Main.instance.soundHandler.sfxVol;
        }
    }

    Vector3 dragCam, dragCamTarget;
    /// <summary>
    /// Sine phases for the completion camera's sway; they grow from 0 and init does not reset them.
    /// </summary>
    float camWinX;
    float camWinY;
}

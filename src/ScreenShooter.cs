/*
 * Takes a screenshot across two frames after capture() is called. In LateUpdate it flips the
 * active state of objects that are in the wrong state, then requests the capture. In the next
 * Update it flips the same list back. Objects in notIncluded are hidden and objects in
 * forceIncluded are shown for that one frame only.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenShooter : MonoBehaviour
{

    public bool pauseEditor;
    /// <summary>
    /// Set when a capture has flipped objects, so the next Update knows to flip them back.
    /// </summary>
    bool recoverState;
    public GameObject[] notIncluded;
    public GameObject[] forceIncluded;
    /// <summary>
    /// Holds only the objects whose state was flipped, so restoring them means flipping the same
    /// list again.
    /// </summary>
    List<GameObject> toggleList = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        // The EditorOnly tag makes Unity leave this object out of player builds.
        tag = "EditorOnly";
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (doCapture)
        {
            recoverState = true;
            toggleList.Clear();
            // Objects that are already inactive are not added, so restoring cannot turn on
            // something that was off before the capture.
            for (int i = 0; i < notIncluded.Length; i++)
            {
                if (notIncluded[i].activeSelf)
                {
                    toggleList.Add(notIncluded[i]);
                }
            }

            for (int i = 0; i < forceIncluded.Length; i++)
            {
                if (!forceIncluded[i].activeSelf)
                {
                    toggleList.Add(forceIncluded[i]);
                }
            }

            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].SetActive(!toggleList[i].activeSelf);
            }

            // The flag is cleared before the capture, so each call to capture() gives one
            // screenshot.
            doCapture = false;

            System.DateTime time = System.DateTime.Now;
            // The fields are not zero-padded: 9 seconds and 42 milliseconds give "_9_42.jpg" at
            // the end of the name.
            string timeString = "screen_shoot_" + time.Year + "_" + time.Month + "_" + time.Day + "_" + time.Hour + "_" + time.Minute + "_" + time.Second + "_" + time.Millisecond + ".jpg";
            Application.CaptureScreenshot(timeString);
        }
    }

    bool doCapture;
    public void capture()
    {
        doCapture = true;
    }

    /// <summary>
    /// Update runs in the frame after the capture's LateUpdate, so objects stay flipped until the
    /// captured frame has rendered.
    /// </summary>
    void Update()
    {
        if (recoverState)
        {
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].SetActive(!toggleList[i].activeSelf);
            }
            recoverState = false;
        }
    }
}

/*
 * Game mode menu. init() shows the player's experience and refreshes every mode selector's locked
 * state. prevPage and nextPage move a target position in 10-unit steps and show or hide the arrow
 * buttons at each end. Update slides the holder toward that target.
 */
using UnityEngine;

public class gameModeScreen : MonoBehaviour {

    public gameModeSelector commercialNormal;
    public gameModeSelector commercialFree;
    public gameModeSelector commercialRandom;

    public gameModeSelector[] selectors;

    public tk2dTextMesh flightPointText;

    public Transform holder;
    public GameObject prevBut;
    public GameObject nextBut;

    int numPage;
    int currentPage;

    
    Vector3 holderPos = Vector3.zero;

	// Use this for initialization
	void Start () {

        // Selectors are refreshed in Start as well as in init(), so they show their state even if
        // init() is not called first.
        for (int i = 0; i < selectors.Length; i++)
        {
            selectors[i].init();
        }

        // Both page arrows start hidden; only paging turns them on.
        prevBut.SetActive(false);
        nextBut.SetActive(false);
        
	}

    public void init()
    {
        gameObject.SetActive(true);
        flightPointText.text = Main.instance.flightTime.ToString() + " Experience";
        for (int i = 0; i < selectors.Length; i++)
        {
            selectors[i].init();
        }
    }

    void prevPage()
    {
        if(currentPage > 0)
        {
            currentPage--;

            // Each page is 10 units to the left, so page 2 targets x = -20.
            holderPos.x = -10 * currentPage;

            nextBut.SetActive(true);

            if (currentPage == 0)
            {
                prevBut.SetActive(false);
            } 
        }
    }

    void nextPage()
    {
        // numPage is the index of the last page, so currentPage runs from 0 up to and including
        // it.
        if(currentPage < numPage)
        {
            currentPage++;

            holderPos.x = -10 * currentPage;

            prevBut.SetActive(true);
            if (currentPage == numPage)
            {
                nextBut.SetActive(false);
            }
        }
    }

	
	// Update is called once per frame
	void Update () {

        
        // Moving a fixed fraction of the remaining distance each frame makes the slide fast at
        // first and slow at the end.
        holder.position = Vector3.Lerp(holder.position, holderPos, 5 * Time.deltaTime);
		
	}
}

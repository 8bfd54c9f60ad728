/*
 * Runs a timed match-3 board inside the Reto1 scene object. Start looks up UI pieces and prefab
 * containers by child index and registers the prefabs. StartReto or ReStart then starts the timer
 * and, after a short delay, builds a board. Update turns a press plus a drag onto a neighbouring
 * piece into a swap, which FindMatchesAndCollapse resolves by scoring, destroying matched pieces,
 * collapsing columns, spawning new pieces and repeating while cascades match. The state field
 * blocks new input while a swap animates, startedGame gates Update during pauses and endings, and
 * reaching scoreToWin or a zero timer opens the win or fail popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;



public class Oda1_7_Reto1 : MonoBehaviour {

    /// <summary>
    /// IncreaseScore calls WinGame as soon as score reaches or passes this value.
    /// </summary>
    public readonly int scoreToWin = 30;
    /// <summary>
    /// Seconds handed to StartTimer; Update calls LoseGame once remainingTime drops to zero.
    /// </summary>
    public readonly float timeToLose = 61;
    /// <summary>
    /// StartCheckForPotentialMatches(float) compares currentNumberHelp with this using !=, so with
    /// 1 the first hint click shows a hint and later clicks open the no-more-help popup.
    /// </summary>
    public readonly int maxNumberHelp = 1;
    /// <summary>
    /// Once remainingTime is at or below this many seconds, Update starts the background blink
    /// animation, guarded by animStop so it starts once per round.
    /// </summary>
    public readonly float timeToBlink = 10;
    /// <summary>
    /// World position of cell [0,0]; cell (row, column) sits at BottomRight + (column *
    /// CandySize.x, row * CandySize.y), so row 2, column 3 lands at (-3.5 + 3.3, -3.8 + 2.2) =
    /// (-0.2, -1.6).
    /// </summary>
    public readonly Vector2 BottomRight = new Vector2(-3.5f, -3.8f);
    int currentNumberHelp=0;
    public readonly Vector2 CandySize = new Vector2(1.1f, 1.1f);

    Text scoreText;//display
    Text timeText;//display
    Text failText;//display
    
    /// <summary>
    /// Timer on the same GameObject; Update reads its timerText for display and remainingTime for
    /// the blink and loss checks.
    /// </summary>
    Oda1_7_MyTimer myTimer;

    /// <summary>
    /// Grid of piece GameObjects indexed [row, column]; every board build replaces it after
    /// destroying the pieces of the previous one.
    /// </summary>
    public Oda1_7_ShapesArray shapes;    

    
    int score;
    /// <summary>
    /// True until the blink animation has been started this round; StartReto and ReStart set it
    /// back to true.
    /// </summary>
    bool animStop = true;
    /// <summary>
    /// Input state machine: None waits for a press, SelectionStarted holds the first piece in
    /// hitGo, and Animating ignores input until FindMatchesAndCollapse sets None again.
    /// </summary>
    GameState state = GameState.None;
    GameObject hitGo;
    /// <summary>
    /// One spawn point per column, one cell above the top row; refill pieces are instantiated there
    /// and then animated down.
    /// </summary>
    Vector2[] SpawnPositions;

    GameObject FichasPrefabContainerGameObject;
    GameObject ExplosionsPrefabContainerGameObject;
    GameObject BonusPrefabContainerGameObject;

    /// <summary>
    /// Filled once in Start from the prefab container children; board building and bonus lookups
    /// read these lists, so Start must run first.
    /// </summary>
    private List<GameObject> CandyPrefabs = new List<GameObject>();
    private List<GameObject> ExplosionPrefabs = new List<GameObject>();
    private List<GameObject> BonusPrefabs = new List<GameObject>();

    /// <summary>
    /// Handles kept so StopCheckForPotentialMatches can stop the hint search and its highlight
    /// animation.
    /// </summary>
    private IEnumerator CheckPotentialMatchesCoroutine;
    private IEnumerator AnimatePotentialMatchesCoroutine;
    private IEnumerator CheckPotentialMatchesCoroutineAuto;
    /// <summary>
    /// Last result of GetPotentialMatches; null is read as the board having no possible move.
    /// </summary>
    IEnumerable<GameObject> potentialMatches;

    //Grid
    GameObject containerGameObject;
    //Display in scene
    Image backgroundImage;
    /// <summary>
    /// Gates all of Update; false while paused, after a win or a loss, and before the first start.
    /// </summary>
    bool startedGame = false;
    Button clueButton;
    Button pauseButton;

   // User interface
    GameObject Reto1GameObject;
    GameObject popUpElements;
    GameObject pausePopUp;
    GameObject failPopUp;
    GameObject winPopUp;

    Button exitButtonPause;
    Button continueButtonPause;
    Button exitButtonFail;
    Button restartButtonFail;
    Button winButton;
    Button noMoreMatchesButton;
    Button noMoreHelpButton;
    Oda1_7_SoundManager soundManager;


    // Use this for initialization
    void Start () {
        // The timer and sound manager must sit on this same GameObject.
        myTimer = gameObject.GetComponent<Oda1_7_MyTimer>();
        soundManager = transform.GetComponent<Oda1_7_SoundManager>();
        backgroundImage = Oda1_7_Menu.Reto1GameObject.GetComponent<Image>();

        Reto1GameObject = Oda1_7_Menu.Reto1GameObject; //piezas del reto1

        // Children of the Reto1 object are found by position: 0 time, 1 score, 2 hint button, 3
        // pause button, 4 grid container, 5 candy prefabs, 6 bonus prefabs, 7 explosion prefabs, 8
        // popups; reordering them breaks these lookups.
        FichasPrefabContainerGameObject = Reto1GameObject.transform.GetChild(5).gameObject;
        ExplosionsPrefabContainerGameObject = Reto1GameObject.transform.GetChild(7).gameObject;
        BonusPrefabContainerGameObject = Reto1GameObject.transform.GetChild(6).gameObject;
        containerGameObject = Reto1GameObject.transform.GetChild(4).gameObject;
        
        timeText = Reto1GameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();//time
        scoreText = Reto1GameObject.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();//score
        clueButton = Reto1GameObject.transform.GetChild(2).gameObject.GetComponent<Button>();//hint
        pauseButton = Reto1GameObject.transform.GetChild(3).gameObject.GetComponent<Button>();//pause
        
        popUpElements = Reto1GameObject.transform.GetChild(8).gameObject;
        
        // Popup children by position: 0 pause, 1 fail, 2 win, 3 no more matches, 4 no more help.
        pausePopUp = popUpElements.transform.GetChild(0).gameObject;
        exitButtonPause = pausePopUp.transform.GetChild(0).GetComponent<Button>();
        continueButtonPause = pausePopUp.transform.GetChild(1).GetComponent<Button>();
        
        failPopUp = popUpElements.transform.GetChild(1).gameObject;
        restartButtonFail = failPopUp.transform.GetChild(0).GetComponent<Button>();
        exitButtonFail = failPopUp.transform.GetChild(1).GetComponent<Button>();
        failText = failPopUp.transform.GetChild(2).GetComponent<Text>();

        winButton = popUpElements.transform.GetChild(2).gameObject.GetComponent<Button>();
        noMoreMatchesButton = popUpElements.transform.GetChild(3).gameObject.GetComponent<Button>();
        noMoreHelpButton = popUpElements.transform.GetChild(4).gameObject.GetComponent<Button>();
        
        // The win popup is the same object as winButton, so activating it shows that button.
        winPopUp = popUpElements.transform.GetChild(2).gameObject;

        //Eventos botones
        noMoreHelpButton.onClick.AddListener(() =>{
            noMoreHelpButton.gameObject.SetActive(false);
            popUpElements.SetActive(false);
        });

        noMoreMatchesButton.onClick.AddListener(() =>{
            noMoreMatches();
        });

        winButton.onClick.AddListener(() =>{
            // Moves on to the Reto2 scenario, restores normal time and stores a score of 0 under
            // the prefs key.
            Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.Reto2);
            gameObject.GetComponent<Oda1_7_DropDownMenu>().ShowPopUp(Oda1_7_Menu.Scenarios.Reto2);
            Time.timeScale = 1;
            score = 0;
            PlayerPrefs.SetInt("monedas_oda1_7", score);
        });

        restartButtonFail.onClick.AddListener(() =>{
            soundManager.playSound("Sound_Cerrar_3", 1);
            ReStart();
        });

        exitButtonFail.onClick.AddListener(() =>{
            ExitGame();
        });

        exitButtonPause.onClick.AddListener(() =>{
            ExitGame();
        });

        continueButtonPause.onClick.AddListener(() =>{
            ResumeGame();
        });

        pauseButton.onClick.AddListener(() =>{
            PauseGame();
        });

        clueButton.onClick.AddListener(() =>{
            // A hint click searches after 0.03 s and counts against maxNumberHelp.
            StartCheckForPotentialMatches(0.03f);
        });

        // Must run before any board is built, since GetRandomCandy and the bonus lookups read the
        // lists it fills.
        InitializeTypesOnPrefabShapesAndBonuses();
        PlayerPrefs.SetInt("monedas_oda1_7", 0);
    }

    /// <summary>
    /// Closes the popup, builds a fresh random board and restores the time that
    /// CheckPotentialMatches froze.
    /// </summary>
    private void noMoreMatches(){
        popUpElements.SetActive(false);
        noMoreMatchesButton.gameObject.SetActive(false);
        InitializeCandyAndSpawnPositions();
        Time.timeScale=1;
    }
    
    

    /// <summary>
    /// Hides every popup child and the popup container itself, so no previous win, fail or pause
    /// panel stays visible.
    /// </summary>
    private void ClearReto(){
        foreach(Transform child in popUpElements.transform){
            child.gameObject.SetActive(false);
        }
        popUpElements.SetActive(false);
        Oda1_7_Menu.DropDownGameObject.SetActive(true);
    }

    /// <summary>
    /// Same as StartReto except that score and currentNumberHelp keep their current values and
    /// InitializeVariablesRe is used.
    /// </summary>
    public void ReStart(){
        animStop = true;
        backgroundImage.GetComponent<Animator>().Play("default");
        state = GameState.None;
        ClearReto();
        InitializeVariablesRe();
        Time.timeScale = 1;
        myTimer.ResetMyTimer();
        myTimer.StartTimer(timeToLose);
        startedGame = true;
        // WaitForSeconds runs on scaled time, so timeScale is set to 1 before this or the delayed
        // board build would never run.
        StartCoroutine(WaitForIt());
    }
    public void StartReto(){
        score=0;
        animStop = true;
        backgroundImage.GetComponent<Animator>().Play("default");
        state = GameState.None;
        ClearReto();
        InitializeVariables();
        Time.timeScale = 1;
        myTimer.ResetMyTimer();
        currentNumberHelp=0;
        myTimer.StartTimer(timeToLose);
        startedGame = true;
        StartCoroutine(WaitForIt());
    }

    private void Test(){
        soundManager.playSound("TerminarReto", 1);
        popUpElements.SetActive(true);
        winPopUp.SetActive(true);

        StopCheckForPotentialMatches();

        myTimer.StopTimer();
        startedGame = false;
    }

    /// <summary>
    /// Undoes PauseGame: time runs again, Update resumes and the pause panel closes.
    /// </summary>
    void ResumeGame()
    {
        soundManager.playSound("Sound_Cerrar_3", 1);
        Time.timeScale = 1;
        startedGame = true;
        popUpElements.SetActive(false);
        pausePopUp.SetActive(false);
        
    }

    /// <summary>
    /// Returns to the Menu scenario and restores normal time so later scenes are not left frozen.
    /// </summary>
    public void ExitGame()
    {
        soundManager.playSound("Sound_Cerrar_3", 1);
        
        Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.Menu);
        Oda1_7_Menu.DropDownGameObject.SetActive(true);
        Time.timeScale = 1;
        
    }

    /// <summary>
    /// timeScale 0 freezes scaled-time coroutines, and clearing startedGame stops Update from
    /// taking input or checking the timer.
    /// </summary>
    void PauseGame()
    {
        soundManager.playSound("Sound_OpenPopUp_10", 1);
        Time.timeScale = 0;
        startedGame = false;
        popUpElements.SetActive(true);
        pausePopUp.SetActive(true);
    }
    /// <summary>
    /// Shows the score reached, freezes time and hides the dropdown menu while the fail panel is
    /// open; ReStart or ExitGame resume time.
    /// </summary>
    void LoseGame()
    {
        soundManager.playSound("Sound_OpenPopUp_10", 1);
        StopCheckForPotentialMatches();
        failText.text = "Excelente, conseguiste " + score + " puntos.";
        Time.timeScale=0;
        Oda1_7_Menu.DropDownGameObject.SetActive(false);
        popUpElements.SetActive(true);
        failPopUp.SetActive(true);
        startedGame = false;
    }

    /// <summary>
    /// Time is not frozen here; a cascade in FindMatchesAndCollapse that triggered the win keeps
    /// running, and only startedGame stops further input.
    /// </summary>
    void WinGame()
    {
        soundManager.playSound("TerminarReto", 1);
        popUpElements.SetActive(true);
        winPopUp.SetActive(true);

        StopCheckForPotentialMatches();

        myTimer.StopTimer();
        startedGame = false;
    }

   

    /// <summary>
    /// Delays the board build by 0.1 s of scaled time after a start or restart.
    /// </summary>
    IEnumerator WaitForIt()
    {
        yield return new WaitForSeconds(.1f);
        InitializeCandyAndSpawnPositions();
    }

    /// <summary>
    /// Adds a shape component to every prefab child and resets candy and bonus scales to 1 before
    /// registering them.
    /// </summary>
    void InitializeTypesOnPrefabShapesAndBonuses() {
        foreach(Transform child in FichasPrefabContainerGameObject.transform){
            child.gameObject.AddComponent<Oda1_7_Shape>();
            child.transform.localScale = new Vector3(1,1,1);
            CandyPrefabs.Add(child.gameObject);  
        }
        foreach(Transform child in BonusPrefabContainerGameObject.transform){
            child.gameObject.AddComponent<Oda1_7_Shape>();
            child.transform.localScale = new Vector3(1,1,1);
            BonusPrefabs.Add(child.gameObject);
        }
        foreach(Transform child in ExplosionsPrefabContainerGameObject.transform){
            child.gameObject.AddComponent<Oda1_7_Shape>();
            ExplosionPrefabs.Add(child.gameObject);  
        }

        foreach(var candy in CandyPrefabs)
        {
            // A candy's Type is simply its GameObject name.
            candy.GetComponent<Oda1_7_Shape>().Type = candy.name;
        }

        foreach(var bonus in BonusPrefabs)
        {
            // A bonus takes the name of the one candy whose Type contains the part of the bonus
            // name after its first '_'; Single throws if no candy or more than one candy matches,
            // and a name without '_' throws on index 1.
            bonus.GetComponent<Oda1_7_Shape>().Type = CandyPrefabs.Where(x => x.GetComponent<Oda1_7_Shape>().Type
                .Contains(bonus.name.Split('_')[1].Trim())).Single().name;
        }
    }

    /// <summary>
    /// Builds the board from the string grid returned by FillShapesArrayFromResourcesData,
    /// resolving each entry through GetSpecificCandyOrBonusForPremadeLevel.
    /// </summary>
    public void InitializeCandyAndSpawnPositionsFromPremadeLevel()
    {
        InitializeVariables();
        var premadeLevel = Oda1_7_DebugUtilities.FillShapesArrayFromResourcesData();
        if(shapes != null)
        {
            DestroyAllCandy();
        }

        shapes = new Oda1_7_ShapesArray();
        SpawnPositions = new Vector2[Oda1_7_Constants.Columns];

        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            for (int column = 0; column < Oda1_7_Constants.Columns; column++)
            {
                GameObject newCandy = null;

                newCandy = GetSpecificCandyOrBonusForPremadeLevel(premadeLevel[row,column]); 

                InstantiateAndPlaceNewCandy(row, column, newCandy);
            }
        }

        SetupSpawnPositions();
    }

    /// <summary>
    /// Fills the board row by row from the bottom-left, so for each cell only the two left
    /// neighbours and the two below already exist to be compared.
    /// </summary>
    public void InitializeCandyAndSpawnPositions()
    {
        if(shapes != null)
        {
            DestroyAllCandy();
        }
        shapes = new Oda1_7_ShapesArray();
        SpawnPositions = new Vector2[Oda1_7_Constants.Columns];

        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {   
            for (int column = 0; column < Oda1_7_Constants.Columns; column++)
            {   
                var newCandy = GetRandomCandy();
                // Draws again while the two pieces to the left share the new piece's type.
                for (;
                    column >= 2 && shapes[row, column - 1].GetComponent<Oda1_7_Shape>().IsSameType(newCandy.GetComponent<Oda1_7_Shape>())
                    && shapes[row, column - 2].GetComponent<Oda1_7_Shape>().IsSameType(newCandy.GetComponent<Oda1_7_Shape>());
                    newCandy = GetRandomCandy()) { }

                // Draws again while the two pieces below share the new piece's type.
                for (;
                    row >= 2 && shapes[row - 1, column].GetComponent<Oda1_7_Shape>().IsSameType(newCandy.GetComponent<Oda1_7_Shape>())
                    && shapes[row - 2, column].GetComponent<Oda1_7_Shape>().IsSameType(newCandy.GetComponent<Oda1_7_Shape>());
                    newCandy = GetRandomCandy()) { }

                InstantiateAndPlaceNewCandy(row, column, newCandy);
            }
        }

        SetupSpawnPositions();
    }

    /// <summary>
    /// The new piece gets the prefab's Type and its grid coordinates, and is stored in shapes at
    /// the same indices.
    /// </summary>
    private void InstantiateAndPlaceNewCandy(int row, int column, GameObject newCandy)
    {        
        
        var go = Instantiate(newCandy, BottomRight +  new Vector2(column * CandySize.x, row * CandySize.y), Quaternion.identity);
        go.transform.SetParent(containerGameObject.transform);
        go.GetComponent<Oda1_7_Shape>().Assign(newCandy.GetComponent<Oda1_7_Shape>().Type, row, column);

        shapes[row, column] = go;
    }

    private void SetupSpawnPositions()
    {
        for (int i = 0; i < Oda1_7_Constants.Columns; i++)
        {
            // Row index Rows is one cell above the top row; column 2, for example, spawns at x =
            // -3.5 + 2.2 = -1.3.
            SpawnPositions[i] = BottomRight + new Vector2(i * CandySize.x, Oda1_7_Constants.Rows * CandySize.y);
        }

        RectTransform rTrans = containerGameObject.GetComponent<RectTransform>() as RectTransform;
        // Width and height of the container are both set to 9.1 times the x scale of its first
        // child.
        rTrans.sizeDelta = new Vector2(rTrans.gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * 9.1f,
            rTrans.gameObject.transform.GetChild(0).gameObject.GetComponent<RectTransform>().localScale.x * 9.1f);
    }

    private void DestroyAllCandy()
    {
        for (int row = 0; row < Oda1_7_Constants.Rows; row++)
        {
            for (int column = 0; column < Oda1_7_Constants.Columns; column++)
            {
                Destroy(shapes[row, column]);
            }
        }
    }

    /// <summary>
    /// Pieces are picked with a zero-length 2D raycast at the cursor's world point, so only a
    /// collider under the pointer counts.
    /// </summary>
    void Update() {
        if(startedGame){
             timeText.text = myTimer.timerText;
            if (state == GameState.None)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                    if (hit.collider != null)
                    {
                        hitGo = hit.collider.gameObject;
                        state = GameState.SelectionStarted;
                    }
                }
            }
            else if (state == GameState.SelectionStarted)
            {
                // While the button is held, the swap starts as soon as the pointer is over a
                // different piece than the one first pressed.
                if (Input.GetMouseButton(0))
                {
                    var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                    if (hit.collider != null && hitGo != hit.collider.gameObject)
                    {
                        // The pending hint stops as soon as the player tries a move.
                        StopCheckForPotentialMatches();

                        if(!Oda1_7_Utilities.AreVerticalOrHorizontalNeighbors(hitGo.GetComponent<Oda1_7_Shape>(), hit.collider.gameObject.GetComponent<Oda1_7_Shape>()))
                        {
                            // A non-adjacent target drops the selection; the player has to press
                            // again.
                            state = GameState.None;
                        }
                        else
                        {
                            state = GameState.Animating;
                            FixSortingLayer(hitGo, hit.collider.gameObject);
                            // Animating blocks input until the coroutine finishes and sets state
                            // back to None.
                            StartCoroutine(FindMatchesAndCollapse(hit));
                        }
                    }
                }
            }
            if(myTimer.remainingTime <= timeToBlink && animStop){
                animStop = false;
                backgroundImage.GetComponent<Animator>().Play("BackgroundAnim");
            }
            if(myTimer.remainingTime <= 0){
                startedGame = false;
                // startedGame is cleared first so this branch cannot run again on the next frame.
                LoseGame();
            }
        }
    }

    /// <summary>
    /// Draws the dragged piece over the other while they slide past each other; if its order is
    /// already higher, nothing changes.
    /// </summary>
    private void FixSortingLayer(GameObject hitGo, GameObject hitGo2)
    {
        SpriteRenderer sp1 = hitGo.GetComponent<SpriteRenderer>();
        SpriteRenderer sp2 = hitGo2.GetComponent<SpriteRenderer>();
        if(sp1.sortingOrder <= sp2.sortingOrder)
        {
            sp1.sortingOrder = 1;
            sp2.sortingOrder = 0;
        }
    }

    private IEnumerator FindMatchesAndCollapse(RaycastHit2D hit2)
    {
        var hitGo2 = hit2.collider.gameObject;
        // The grid swap happens before the animation so that GetMatches sees the new layout.
        shapes.Swap(hitGo, hitGo2);

        var oldPosition = hitGo.transform.position;
        hitGo.transform.positionTo(Oda1_7_Constants.AnimationDuration, hitGo2.transform.position);
        hitGo2.transform.positionTo(Oda1_7_Constants.AnimationDuration, hitGo.transform.position);

        yield return new WaitForSeconds(Oda1_7_Constants.AnimationDuration);
        var hitGomatchesInfo = shapes.GetMatches(hitGo);
        var hitGo2matchesInfo = shapes.GetMatches(hitGo2);

        var totalMatches = hitGomatchesInfo.MatchedCandy
            .Union(hitGo2matchesInfo.MatchedCandy)
            .Distinct();

        // Too few matches: the pieces slide back, UndoSwap restores the grid, and the loop below
        // is skipped because the count is still too low.
        if (totalMatches.Count() < Oda1_7_Constants.MinimumMatches)
        {
            hitGo.transform.positionTo(Oda1_7_Constants.AnimationDuration, hitGo2.transform.position);
            hitGo2.transform.positionTo(Oda1_7_Constants.AnimationDuration, hitGo.transform.position);

            yield return new WaitForSeconds(Oda1_7_Constants.AnimationDuration);
            shapes.UndoSwap();
        }

        // A bonus is earned only for a large enough match in which neither side already contains a
        // row/column bonus.
        bool addBonus = totalMatches.Count() >= Oda1_7_Constants.MinimumMatchesForBonus 
            && !hitGomatchesInfo.BonusesContained.ContainsDestroyWholeRowColumn()
            && !hitGo2matchesInfo.BonusesContained.ContainsDestroyWholeRowColumn();

        Oda1_7_Shape hitGoCache = null;
        if (addBonus)
        {
            // The bonus goes to the swapped piece whose own move produced a match, preferring the
            // first piece.
            var item = hitGomatchesInfo.MatchedCandy.Count() > 0 ? hitGo : hitGo2;
            hitGoCache = item.GetComponent<Oda1_7_Shape>();
        }

        var timesRun = 1;

        // Each round scores, removes, collapses, refills, then searches for new matches only among
        // pieces that moved or were created.
        while (totalMatches.Count() >= Oda1_7_Constants.MinimumMatches)
        {
            /// Increase score
              if (totalMatches.Count() == 3) {
                soundManager.playSound("Copia_de_Sound_click", 1);
                IncreaseScore(Oda1_7_Constants.Match3Score);
            }
            else if (totalMatches.Count() == 4) {
                soundManager.playSound("Copia_de_Sound_click", 1);
                IncreaseScore(Oda1_7_Constants.Match4Score);
            }
            else if (totalMatches.Count() == 5) {
                soundManager.playSound("Sound_SumarioRespuestas", 1);
                IncreaseScore(Oda1_7_Constants.Match5Score);
            }

            foreach (var item in totalMatches)
            {
                shapes.Remove(item);
                // Unity's Destroy takes effect after the frame, so the columns read just below
                // still find each removed piece's shape component.
                RemoveFromScene(item);
            }

            // The bonus is placed after removal so it fills the cell its cached piece occupied.
            if (addBonus)
            {
                CreateBonus(hitGoCache);
            }
            
            // Only the first round of a cascade can create a bonus.
            addBonus = false;

            var columns = totalMatches.Select(go => go.GetComponent<Oda1_7_Shape>().Column).Distinct();
            var collapsedCandyInfo = shapes.Collapse(columns);

            var newCandyInfo = CreateNewCandyInSpecificColumns(columns);

            // Both groups share one duration, MoveAnimationMinDuration times the longest drop, so
            // everything lands together before the matches are checked again.
            var maxDistance = Mathf.Max(collapsedCandyInfo.MaxDistance, newCandyInfo.MaxDistance);

            MoveAndAnimate(newCandyInfo.AlteredCandy, maxDistance);
            MoveAndAnimate(collapsedCandyInfo.AlteredCandy, maxDistance);

            yield return new WaitForSeconds(Oda1_7_Constants.MoveAnimationMinDuration * maxDistance);

            totalMatches = shapes.GetMatches(collapsedCandyInfo.AlteredCandy)
                .Union(shapes.GetMatches(newCandyInfo.AlteredCandy))
                .Distinct();

            timesRun++;
        }

        // Input reopens only after the whole cascade settles, and the automatic dead-board check
        // starts.
        state = GameState.None;

        StartCheckForPotentialMatches();
    }

    private void CreateBonus(Oda1_7_Shape hitGoCache)
    {
        // The bonus prefab is chosen from the cached piece's Type and placed at that piece's cell.
        var go = Instantiate(GetBonusFromType(hitGoCache.Type), BottomRight + new Vector2(hitGoCache.Column * CandySize.x, hitGoCache.Row * CandySize.y), Quaternion.identity);
        go.transform.SetParent(containerGameObject.transform);
        shapes[hitGoCache.Row, hitGoCache.Column] = go;

        var shape = go.GetComponent<Oda1_7_Shape>();
        shape.Assign(hitGoCache.Type, hitGoCache.Row, hitGoCache.Column);

        // Keeps the candy's Type and adds the row/column flag with |=, so existing bonus flags
        // stay set.
        shape.Bonus |= BonusType.DestroyWholeRowColumn;
    }

    private Oda1_7_AlteredCandyInfo CreateNewCandyInSpecificColumns(IEnumerable<int> columnsWithMissingCandy)
    {
        var alteredCandy = new Oda1_7_AlteredCandyInfo();
        foreach (var column in columnsWithMissingCandy)
        {
            // Every empty cell in a column gets a fresh random piece that starts at that column's
            // spawn point.
            var emptyItems = shapes.GetEmptyItemsOnColumn(column);

            foreach (var item in emptyItems)
            {
                var go = GetRandomCandy();
                var newCandy = Instantiate(go, SpawnPositions[column], Quaternion.identity);
                newCandy.transform.SetParent(containerGameObject.transform);

                newCandy.GetComponent<Oda1_7_Shape>().Assign(go.GetComponent<Oda1_7_Shape>().Type, item.Row, item.Column);

                if ((Oda1_7_Constants.Rows - item.Row) > alteredCandy.MaxDistance)
                {
                    // Distance is counted from the spawn row down to the target row; with 8 rows,
                    // a piece landing in row 5 travels 3 cells.
                    alteredCandy.MaxDistance = Oda1_7_Constants.Rows - item.Row;
                }

                shapes[item.Row, item.Column] = newCandy;
                alteredCandy.AddCandy(newCandy);
            }
        }

        return alteredCandy;
    }

    /// <summary>
    /// Targets are computed from each piece's Row and Column, so the grid indices must already be
    /// updated before this runs.
    /// </summary>
    private void MoveAndAnimate(IEnumerable<GameObject> movedGameObjects, int distance)
    {
        foreach (var item in movedGameObjects)
        {
            item.transform.positionTo(Oda1_7_Constants.MoveAnimationMinDuration * distance, BottomRight + new Vector2(item.GetComponent<Oda1_7_Shape>().Column * CandySize.x, item.GetComponent<Oda1_7_Shape>().Row * CandySize.y));
        }
    }

    private void RemoveFromScene(GameObject item)
    {
        Destroy(item);
    }

    private GameObject GetRandomCandy()
    {
        
        // The integer Random.Range excludes the upper bound, so every candy prefab is equally
        // likely.
        return CandyPrefabs[UnityEngine.Random.Range(0, CandyPrefabs.Count)];        
    }

    /// <summary>
    /// Only refreshes the display; the score value is left unchanged.
    /// </summary>
    void InitializeVariablesRe()
    {
        ShowScore();
    }

    void InitializeVariables()
    {
        ShowScore();
    }

    /// <summary>
    /// Every score change checks the win condition straight away, even in the middle of a cascade.
    /// </summary>
    void IncreaseScore(int amount)
    {
        score += amount;
        ShowScore();
        if (score>=scoreToWin){ 
            WinGame();
        }
    }

    void ShowScore()
    {
        scoreText.text = " " + score.ToString(); 
    }

    private GameObject GetRandomExplosion()
    {
        return ExplosionPrefabs[UnityEngine.Random.Range(0, ExplosionPrefabs.Count)];
    }

    private GameObject GetBonusFromType(string type)
    {
        // Uses the part of the Type after its first '_' and returns the first bonus whose Type
        // contains it; a Type without '_' throws on index 1.
        var item = type.Split('_')[1].Trim();
        
        foreach (var bonus in BonusPrefabs)
        {
            if (bonus.GetComponent<Oda1_7_Shape>().Type.Contains(item)) {
                return bonus;
            }
        }

        throw new Exception("Wrong type");
    }

    /// <summary>
    /// The automatic check runs after each settled move and uses no hint allowance.
    /// </summary>
    private void StartCheckForPotentialMatches()
    {
        StopCheckForPotentialMatches();
        CheckPotentialMatchesCoroutineAuto = CheckPotentialMatches();
        StartCoroutine(CheckPotentialMatchesCoroutineAuto);
    }

    /// <summary>
    /// Each successful call uses up one hint; once the allowance is used up, it opens the
    /// no-more-help popup instead.
    /// </summary>
    private void StartCheckForPotentialMatches(float time)
    {
         if (currentNumberHelp!=maxNumberHelp){
            StopCheckForPotentialMatches();
            CheckPotentialMatchesCoroutine = CheckPotentialMatches(time);
            StartCoroutine(CheckPotentialMatchesCoroutine);
            currentNumberHelp++;
            print("Revisando si hay ayuda");
         }
         else{
             popUpElements.SetActive(true);
             noMoreHelpButton.gameObject.SetActive(true);
             print("No hay ayuda");
         }
    }

    /// <summary>
    /// Stops the highlight and the hint search, then restores full opacity on the highlighted
    /// pieces.
    /// </summary>
    public void StopCheckForPotentialMatches()
    {
        if(AnimatePotentialMatchesCoroutine != null)
        {
            StopCoroutine(AnimatePotentialMatchesCoroutine);
        }
        if(CheckPotentialMatchesCoroutine != null)
        {
            StopCoroutine(CheckPotentialMatchesCoroutine);
        }
        
        ResetOpacityOnPotentialMatches();
    }

    private void ResetOpacityOnPotentialMatches()
    {
        if(potentialMatches != null) {
            foreach (var item in potentialMatches)
            {
                // A destroyed Unity object compares equal to null, so the loop stops at the first
                // piece that was already removed.
                if (item == null)
                {
                    break;
                }
                var color = item.GetComponent<SpriteRenderer>().color;
                color.a = 1f;
                item.GetComponent<SpriteRenderer>().color = color;
            }
        }
    }
    
    /// <summary>
    /// After the delay, it restarts the highlight every WaitBeforePotentialMatchesCheck seconds
    /// until stopped; if no move exists, it ends without effect.
    /// </summary>
    private IEnumerator CheckPotentialMatches(float time)
    {   
        yield return new WaitForSeconds(time);
        potentialMatches = Oda1_7_Utilities.GetPotentialMatches(shapes);

        if (potentialMatches != null)
        {
            while (true)
            {
                print("Iluminar Match");
                AnimatePotentialMatchesCoroutine = Oda1_7_Utilities.AnimatePotentialMatches(potentialMatches);
                StartCoroutine(AnimatePotentialMatchesCoroutine);
                yield return new WaitForSeconds(Oda1_7_Constants.WaitBeforePotentialMatchesCheck);
            }
        }
    }

    /// <summary>
    /// After the standard delay, it detects a board with no possible move.
    /// </summary>
    private IEnumerator CheckPotentialMatches()
    {   
        yield return new WaitForSeconds(Oda1_7_Constants.WaitBeforePotentialMatchesCheck);
        potentialMatches = Oda1_7_Utilities.GetPotentialMatches(shapes);

        //If no more matches
        if (potentialMatches == null)
        {
            // With no possible moves, time is frozen and the "no more matches" popup is shown;
            // noMoreMatches builds a new board and sets timeScale back to 1.
            Time.timeScale=0;
            popUpElements.SetActive(true);
            noMoreMatchesButton.gameObject.SetActive(true);
            // Input is reset so the board can be played once noMoreMatches rebuilds it.
            state = GameState.None;
            print("Ya no se puede hacer nada");
        }                 
    }

    /// <summary>
    /// An entry with no '_' selects the first candy whose Type contains it, "X_B" selects the first
    /// bonus whose name contains X, and anything else or a failed lookup throws.
    /// </summary>
    private GameObject GetSpecificCandyOrBonusForPremadeLevel(string info)
    {
        string[] itemInfo = info.Split('_');
        
        if(itemInfo.Count() == 1)
        {
            foreach(var candy in CandyPrefabs)
            {
                if (candy.GetComponent<Oda1_7_Shape>().Type.Contains(itemInfo[0].Trim()))
                {
                    return candy;
                }
            }
        }
        else if(itemInfo.Count() == 2 && itemInfo[1].Trim() == "B")
        {
            foreach(var bonus in BonusPrefabs)
            {
                if (bonus.name.Contains(itemInfo[0].Trim()))
                {
                    return bonus;
                }
            }
        }
        throw new Exception("Wrong type, check your premade level"); 
    }

}

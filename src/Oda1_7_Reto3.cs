/*
 * Runs a timed fraction-matching game in which bubbles carrying fractions fall from the top and
 * the player taps those equal in value to the target fraction shown on screen. StartReto builds a
 * good list and a bad list of fractions from a bank of equivalent-fraction families, shows the
 * first good fraction and starts the timer. Update then spawns a bubble every few seconds and
 * watches the remaining time. Taps go through BubbleButtonAction, which scores matches or calls
 * ErrorMaded. Win, loss and pause show popups and freeze play with Time.timeScale = 0, and Start
 * must run first to find the UI objects and register the button listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oda1_7_Reto3: MonoBehaviour
{
    #region References

    GameObject bubbleGameObjectPrefab;
    GameObject bubbleContainer;
    GameObject popUpElements;

    GameObject pausePopUp;
    GameObject failPopUp;
    GameObject winPopUp;

    Button exitButtonPause;
    Button continueButtonPause;

    Button exitButtonFail;
    Button restartButtonFail;

    Button pauseButton;
    Button winButton;

    Text timerText;
    Text scoreText;
    Text failText;

    Oda1_7_MyTimer myTimer;

    /// <summary>
    /// Seconds of scaled time gathered since the last spawn; set back to 0 after each bubble.
    /// </summary>
    float enlapsedTime;

    /// <summary>
    /// Gates all per-frame work in Update; set by StartReto and cleared on win, loss or exit.
    /// </summary>
    bool startedGame;

    Image backgroundImage;
    GameObject currentFractionGameObject;
    Image currentFractionImage;

    Oda1_7_SoundManager soundManager;

    GameObject gotasTristesContainer;

    #endregion

    #region Variables
    /// <summary>
    /// Count of wrong taps this round, also used as the child index of the next error marker to
    /// show.
    /// </summary>
    int numberErrors = 0;
    float fuerza = 25f;
    int Score = 0;
    int randomFractionIndex;

    /// <summary>
    /// Decimal value of the target fraction, e.g. 0.5 for 1/2; every new bubble receives it as
    /// referenceValue.
    /// </summary>
    float currentValue = 0.5f;
    /// <summary>
    /// Each correct tap gives 5 points, so 30 is reached on the sixth correct tap.
    /// </summary>
    public readonly int scoreToWin = 30;
    /// <summary>
    /// When the timer's remaining time drops to this value or below, the background blink animation
    /// starts.
    /// </summary>
    public readonly float timeToBlink = 10f;
    /// <summary>
    /// A bubble spawns once enlapsedTime exceeds this, so spawns come just over 4 seconds apart.
    /// </summary>
    int maxSpawnTime = 4;
    int maxNumberErrors = 3;

    /// <summary>
    /// True while the blink animation has not yet started this round, so Update plays it only once.
    /// </summary>
    bool animStop = true;
    List<Fraction> goodOptionsFractions = new List<Fraction>();
    List<Fraction> badOptionsFractions = new List<Fraction>();
    List<string> optionsBank = new List<string>();
    #endregion

    #region Unity callback methods

    /// <summary>
    /// Finds every UI element by child index under Oda1_7_Menu.Reto3GameObject, so reordering those
    /// children breaks these lookups; listeners are added here once, not on each round.
    /// </summary>
    void Start()
    {
        soundManager = transform.GetComponent<Oda1_7_SoundManager>();


        bubbleContainer = Oda1_7_Menu.Reto3GameObject.transform.GetChild(6).gameObject;
        bubbleGameObjectPrefab = Oda1_7_Menu.Reto3GameObject.transform.GetChild(4).gameObject;

        pauseButton = Oda1_7_Menu.Reto3GameObject.transform.GetChild(3).gameObject.GetComponent<Button>();

        timerText =
            Oda1_7_Menu.Reto3GameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();

        scoreText =
            Oda1_7_Menu.Reto3GameObject.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();

        gotasTristesContainer = Oda1_7_Menu.Reto3GameObject.transform.GetChild(2).gameObject;

        backgroundImage = Oda1_7_Menu.Reto3GameObject.GetComponent<Image>();
        myTimer = gameObject.GetComponent<Oda1_7_MyTimer>();

        currentFractionGameObject = Oda1_7_Menu.Reto3GameObject.transform.GetChild(5).gameObject;

        currentFractionImage = currentFractionGameObject.GetComponent<Image>();

        popUpElements = Oda1_7_Menu.Reto3GameObject.transform.GetChild(8).gameObject;

        pausePopUp = popUpElements.transform.GetChild(0).gameObject;
        exitButtonPause = pausePopUp.transform.GetChild(0).GetComponent<Button>();
        continueButtonPause = pausePopUp.transform.GetChild(1).GetComponent<Button>();

        failPopUp = popUpElements.transform.GetChild(1).gameObject;
        restartButtonFail = failPopUp.transform.GetChild(0).GetComponent<Button>();
        exitButtonFail = failPopUp.transform.GetChild(1).GetComponent<Button>();

        failText = failPopUp.transform.GetChild(2).GetComponent<Text>();

        // The win button is the third child of the win popup, the popup's child at index 2.
        winButton = popUpElements.transform.GetChild(2).gameObject.gameObject.transform.GetChild(2).GetComponent<Button>();

        winPopUp = popUpElements.transform.GetChild(2).gameObject;


        #region WinButton
        // Switches to the final scenario and starts the Oda1_7_RetoFinal component on this same
        // GameObject.
        winButton.onClick.AddListener(() =>
        {
            Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.RetoFinal);
            gameObject.GetComponent<Oda1_7_RetoFinal>().StartReto();
            Score = 0;
            print("Score al ganar " + Score);
        });
        #endregion
        #region RetryButton

        // Restarts the round through StartReto, which clears bubbles, errors and popups.
        restartButtonFail.onClick.AddListener(() =>
        {
            soundManager.playSound("Sound_Cerrar_3",1);
            StartReto();
        });
        #endregion
        #region ExitButtonFail
        exitButtonFail.onClick.AddListener(() =>
        {
            Score = 0;
            ExitGame();
        });
        #endregion
        #region ExitButtonPause
        exitButtonPause.onClick.AddListener(() =>
        {
            Score = 0;
            ExitGame();
        });
        #endregion
        #region ContinueButton
        continueButtonPause.onClick.AddListener(() =>
        {
           ResumeGame();
        });
        #endregion
       
        #region Pause button listener
        pauseButton.onClick.AddListener(() => {
            PauseGame();
        });
        #endregion

    }

    #endregion
    /// <summary>
    /// Destroy runs at the end of the frame, so destroying children while iterating the container
    /// here does not disturb the loop.
    /// </summary>
    void ClearReto()
    {
        scoreText.text = string.Empty + Score;
        numberErrors = 0;

        foreach (Transform child in bubbleContainer.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in gotasTristesContainer.transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach (Transform child in popUpElements.transform)
        {
            child.gameObject.SetActive(false);
        }

        popUpElements.SetActive(false);
        Oda1_7_Menu.DropDownGameObject.SetActive(true);
    }

    /// <summary>
    /// Time.timeScale is restored first because win, loss and pause leave it at 0, and animStop is
    /// re-armed so the blink can play again.
    /// </summary>
    public void StartReto()
    {
        Time.timeScale = 1;
        ClearReto();
        animStop = true;
        
        FillBankList();

        backgroundImage.GetComponent<Animator>().Play("default");

        foreach (Fraction fraction in goodOptionsFractions)
        {
            print("Array fraction " + fraction.numerador + "/" + fraction.denominador);
        }

        // The target is the first entry of the chosen family, which in every bank string is the
        // lowest-terms form such as 1/3.
        Fraction fractionToShow = goodOptionsFractions[0];
        // For 1/3 this gives 0.3333333; equivalent fractions like 2/6 divide to the same float,
        // because float division of these exact integers rounds to the same result.
        currentValue = float.Parse(fractionToShow.numerador) / float.Parse(fractionToShow.denominador);

        SetCurrentFraction(fractionToShow);

        myTimer.ResetMyTimer();
        myTimer.StartTimer(61);
        startedGame = true;
    }

    void SetCurrentFraction(Fraction f)
    {
        currentFractionGameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = f.numerador;
        currentFractionGameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = f.denominador;
    }

    /// <summary>
    /// Time.deltaTime is 0 while timeScale is 0, so no spawn time builds up during pause or popups.
    /// </summary>
    private void Update()
    {
        if (startedGame)
        {
            enlapsedTime += Time.deltaTime;

            if (maxSpawnTime < enlapsedTime)
            {
                //Bubbles
                randomFractionIndex = UnityEngine.Random.Range(0, 3);

                if (randomFractionIndex==0)
                {
                    SpawnBubble(goodOptionsFractions[UnityEngine.Random.Range(0, goodOptionsFractions.Count)]);

                }
                else
                {
                    SpawnBubble(badOptionsFractions[UnityEngine.Random.Range(0, badOptionsFractions.Count)]);

                }

                enlapsedTime = 0;
            }

            // Copies the timer's formatted text to the screen every frame.
            timerText.text = myTimer.timerText;

            if (myTimer.remainingTime <= timeToBlink && animStop)
            {
                animStop = false;
                backgroundImage.GetComponent<Animator>().Play("BackgroundAnim");

            }
            //The time to complete the reto has reached
            if (myTimer.remainingTime <= 0)
            {
                // LoseGame already clears startedGame; the next line sets it again.
                LoseGame();
                startedGame = false;
            }
        }
    }

    /// <summary>
    /// Bubbles spawn at local Y 451 and a random X between -412 and 552 inside the container, then
    /// get a single downward push of fuerza.
    /// </summary>
    void SpawnBubble(Fraction fraction)
    {
        GameObject newBubble = Instantiate(bubbleGameObjectPrefab);
        newBubble.transform.SetParent(bubbleContainer.transform);
        // Scale is reset after parenting so the bubble keeps its prefab size inside the container.
        newBubble.transform.localScale = Vector3.one;
        float spawnPositionX = UnityEngine.Random.Range(-412,552);


        float spawnPositionY = 451;


        newBubble.transform.GetChild(0).GetComponent<Text>().text = fraction.numerador;
        newBubble.transform.GetChild(1).GetComponent<Text>().text = fraction.denominador;

        newBubble.GetComponent<RectTransform>().transform.localPosition = new Vector3(spawnPositionX, spawnPositionY);


        newBubble.AddComponent<Oda1_7_BubbleBehavior>();
        // The bubble component receives its own value, the target value and this script, so it has
        // what it needs to compare them.
        newBubble.GetComponent<Oda1_7_BubbleBehavior>().value = float.Parse(fraction.numerador) / float.Parse(fraction.denominador);
        newBubble.GetComponent<Oda1_7_BubbleBehavior>().referenceValue = currentValue;
        newBubble.GetComponent<Oda1_7_BubbleBehavior>().reto3Burbble = this;



        Button currentBubbleButton = newBubble.GetComponent<Button>();

        // The closure captures this bubble and its fraction, so each button acts on its own
        // bubble.
        currentBubbleButton.onClick.AddListener(() =>
        {
            BubbleButtonAction(newBubble, FractionToNumber(fraction));
        });

        newBubble.SetActive(true);
        newBubble.GetComponent<Rigidbody2D>().AddForce(Vector2.down * fuerza, ForceMode2D.Force);
    }

    /// <summary>
    /// The match test compares the ToString forms of the two floats; equal floats give equal
    /// strings. A hit adds 5 points and lowers myTimer.secondsCount by 5, and a miss goes to
    /// ErrorMaded.
    /// </summary>
    void BubbleButtonAction(GameObject bubbleGameObject, float fractionResult)
    {

        bubbleGameObject.GetComponent<Animator>().Play("Destroy");

        print("Valor burbuja " + bubbleGameObject.GetComponent<Oda1_7_BubbleBehavior>().value);
        print("Valor Respuesta " + currentValue);
        if (bubbleGameObject.GetComponent<Oda1_7_BubbleBehavior>().value.ToString().Equals(currentValue.ToString()))
        {
             soundManager.playSound("Sound_correcto_10", 1);
            Score += 5;

            myTimer.secondsCount -= 5;

            scoreText.text = string.Empty + Score;
        }
        else
        {
             soundManager.playSound("Sound_incorrecto_19", 1);
            ErrorMaded();

        }
       
        // Checked after every tap, so the win popup opens on the tap that reaches scoreToWin.
        if (Score >= scoreToWin)
        {
            WinGame();
        }
        // The one-second delay leaves time for the Destroy animation started above.
        Destroy(bubbleGameObject, 1);
    }

    /// <summary>
    /// int.Parse throws if either part is not an integer string, such as one with spaces.
    /// </summary>
    float FractionToNumber(Fraction fraction)
    {
        float topNumber = int.Parse(fraction.numerador);
        float bottomNumber = int.Parse(fraction.denominador);


        return topNumber / bottomNumber;
    }

    /// <summary>
    /// The bank holds four families of equivalent fractions: halves (8 entries), thirds, quarters
    /// and fifths (7 each). One family becomes the good list and the other three are joined with
    /// commas into the bad list. For example, picking thirds gives 7 good fractions and 8+7+7 = 22
    /// bad ones.
    /// </summary>
    void FillBankList()
    {
        ClearLists();

        optionsBank.Add("1/2,2/4,3/6,4/8,5/10,6/12,9/18,8/16");

        optionsBank.Add("1/3,2/6,3/9,4/12,5/15,6/18,8/24");

        optionsBank.Add("1/4,2/8,3/12,4/16,5/20,7/28,10/40");

        optionsBank.Add("1/5,2/10,3/15,4/20,5/25,7/35,9/45");
        int goodOptionIndex = UnityEngine.Random.Range(0, optionsBank.Count);
        goodOptionsFractions = FillFractionList(optionsBank[goodOptionIndex]);

        // After removal three strings remain, so index 0 below is always present.
        optionsBank.RemoveAt(goodOptionIndex);

        //All the bad options concatenated in one list

        string bankOptions = string.Empty;
        bankOptions += optionsBank[0];

        for (int i = 1; i < optionsBank.Count; i++)
        {
            bankOptions += "," +optionsBank[i];
        }

        badOptionsFractions = FillFractionList(bankOptions);


    }



    /// <summary>
    /// Each comma-separated item must contain a slash, or numbers[1] throws. The parts are kept as
    /// text so they can go straight into the bubble labels.
    /// </summary>
    List<Fraction> FillFractionList(string options)
    {

        List<Fraction> list = new List<Fraction>();

        string[] pairNumberFraction = options.Split(',');

        foreach (var pair in pairNumberFraction)
        {
            string[] numbers = pair.Split('/');

            Fraction currentFraction = new Fraction();
            currentFraction.numerador = numbers[0];
            currentFraction.denominador = numbers[1];

            list.Add(currentFraction);
        }

        return list;

    }

    /// <summary>
    /// Clearing optionsBank matters because FillBankList appends to it; without this, each restart
    /// would add four more families and the removal index would drift.
    /// </summary>
    void ClearLists()
    {
        goodOptionsFractions.Clear();
        badOptionsFractions.Clear();
        optionsBank.Clear();
    }

    void ResumeGame()
    {
        soundManager.playSound("Sound_Cerrar_3",1);
        Time.timeScale = 1;
        popUpElements.SetActive(false);
        pausePopUp.SetActive(false);
    }

    /// <summary>
    /// Clears startedGame so Update stops, returns to the menu and restores normal time.
    /// </summary>
    void ExitGame()
    {
        soundManager.playSound("Sound_Cerrar_3",1);
        startedGame = false;
        Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.Menu);
        Oda1_7_Menu.DropDownGameObject.SetActive(true);
        Time.timeScale = 1;

    }

    /// <summary>
    /// Freezing timeScale stops bubble physics and the spawn counter in Update until ResumeGame
    /// sets it back to 1.
    /// </summary>
    void PauseGame()
    {
       soundManager.playSound("Sound_OpenPopUp_10",1);
        Time.timeScale = 0;
        popUpElements.SetActive(true);
        pausePopUp.SetActive(true);
    }

    void WinGame()
    {
       soundManager.playSound("TerminarReto",1);
        popUpElements.SetActive(true);
        winPopUp.SetActive(true);
        Time.timeScale = 0;
        startedGame = false;
        print("Gane el reto");
    }

    /// <summary>
    /// The message shows the points reached, and the retry and exit buttons on this popup lead to
    /// StartReto or ExitGame.
    /// </summary>
    void LoseGame()
    {
        soundManager.playSound("Sound_OpenPopUp_10",1);
        failText.text ="Excelente, conseguiste "+Score+ " puntos. Ve por más puntos y fíjate bien en la fracción del recuadro.";
        Time.timeScale = 0;
        popUpElements.SetActive(true);
        failPopUp.SetActive(true);
        startedGame = false;
    }
    

    /// <summary>
    /// Holds numerator and denominator as strings, parsed to numbers only when a value is needed.
    /// </summary>
    struct Fraction {
        public string numerador;
        public string denominador;

    }

    /// <summary>
    /// With maxNumberErrors 3, errors 0 and 1 each show a marker and increment the count. At
    /// numberErrors 2, 3 &gt; 3 is false, so the third marker is shown and the game is lost.
    /// </summary>
    public void ErrorMaded()
    {
        if (maxNumberErrors > numberErrors+1)
        {
            gotasTristesContainer.transform.GetChild(numberErrors).gameObject.SetActive(true);
            numberErrors++;
            soundManager.playSound("Sound_incorrecto_19", 1);
        }
        else
        {
            gotasTristesContainer.transform.GetChild(numberErrors).gameObject.SetActive(true);
            LoseGame();
        }
    }

    /// <summary>
    /// Freezes time and resets the board, leaving the game idle until StartReto is called.
    /// </summary>
    public void ActivaReto3()
    {
        Time.timeScale = 0;
        ClearReto();
    }
}

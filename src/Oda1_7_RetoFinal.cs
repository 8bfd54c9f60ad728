/*
 * Runs a five-question fraction quiz on a UI tree found by child index under
 * Oda1_7_Menu.RetoFinalGameObject, grades it, and queues the score for upload. Start caches the UI
 * objects and wires the buttons, and StartReto builds an eight-question pool and draws five at
 * random. NextQuestion and BackQuestion move _questionIndex, and SetQuestions redraws the shared
 * answer buttons from that question. EvaluateTest creates the result rows and stores the score in
 * corr. The exit button appends a seven-field record to the "colasOda1_7" PlayerPrefs string, and
 * subirColas posts the pending records one at a time, writes back the ones the server did not
 * acknowledge, resets the screen and returns to the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class Oda1_7_RetoFinal : MonoBehaviour
{
    /// <summary>
    /// Candidate pool rebuilt by FillTest; CreateRandomTest removes each drawn question from it, so
    /// no question appears twice in Test.
    /// </summary>
    private List<Oda1_7_Question> FullTest;
    private List<Oda1_7_Question> Test = new List<Oda1_7_Question>();
    /// <summary>
    /// ReviewQuestion results in Test order, appended by EvaluateTest and emptied only by FillTest.
    /// </summary>
    private List<bool> answersReviewed = new List<bool>();

    private Button nextButton;
    private Button backButton;
    private GameObject questionsContainerGameObject;
    private Text questionText;
    private Text questionNumberText;
    /// <summary>
    /// Position in Test of the question on screen; YesMethod also reads it to choose between
    /// leaving (index 0) and grading.
    /// </summary>
    private int _questionIndex;
    /// <summary>
    /// Parent of the seven extra question visuals; SetQuestions hides all of its children before
    /// the current question enables its own.
    /// </summary>
    private GameObject questionElementsGameObject;
    //Answers
    private GameObject secondQuestionGameObject;
    private GameObject tirdhQuestionGameObject;
    private GameObject fourthQuestionGameObject;
    private GameObject fifthQuestionGameObject;
    private GameObject sixthQuestionGameObject;
    private GameObject seventhQuestionGameObject;
    private GameObject eighthtQuestionGameObject;
    /// <summary>
    /// Shared by all eight questions: each child is an option button whose first child holds the
    /// numerator text, the denominator text and an image, all recolored to show the choice.
    /// </summary>
    private GameObject singleAnswerContainer;
    /// <summary>
    /// Template row cloned once per question by EvaluateTest; it is hidden after grading and shown
    /// again by ClearReto so that the next clones are active.
    /// </summary>
    private GameObject resultPrefabGameObject;
    private GameObject resultsContainer;
    private Text mainResultText;
    private Button salirRetoFinalButton;

    private GameObject yesNoMessageBoxGameObject;
    private GameObject cortina;
    private Text yesNoMessageBoxText;
    private Button yesButton;
    private Button noButton;

    private Color answerSettedColor = Color.blue;
    private Color defaultAnswerColor = Color.black;
    /// <summary>
    /// Next button position while Back is visible; (0, -207) centers it when Back is hidden.
    /// </summary>
    private Vector3 nextButtonPosition = new Vector3(265F, -207F);

    private Oda1_7_SoundManager soundManager;
    private ArrayList respuestas = new ArrayList();

    /// <summary>
    /// Score at two points per correct question, so 0 to 10 for a five-question test; btnInicioF
    /// uploads it as the grade.
    /// </summary>
    private int corr = 0;
    private string calificacion;
    /// <summary>
    /// One upload record: index, start time, end time, member id, oda id, grade, date. Its length
    /// of 7 also sets the group size when subirColas splits the stored queue.
    /// </summary>
    private string[] cola = new string[7];
    private string[] colas = new string[1];
    private string tiempoFin;
    /// <summary>
    /// Fields of the record being grouped or posted; WaitForRequest compares the server reply
    /// against temporal[0].
    /// </summary>
    private ArrayList temporal = new ArrayList();
    /// <summary>
    /// Parsed pending records; WaitForRequest removes acknowledged ones, and subirColas writes
    /// whatever remains back to PlayerPrefs.
    /// </summary>
    private ArrayList arreglos = new ArrayList();
    /// <summary>
    /// Set true by WaitForRequest when a request ends; subirColas polls it so that only one record
    /// is in flight at a time.
    /// </summary>
    private bool trabajando;
    private int indexOda9;
    private bool proy=false;
    public string tiempoInicio;
    public string fecha;
    public string idOda;
    public string idMiembro;

    /// <summary>
    /// Picks without repetition by removing each pick from the pool. With 8 questions, the first
    /// index comes from 0..7 and the next from 0..6, because the integer Random.Range excludes its
    /// max. numberQuestions must not exceed FullTest.Count.
    /// </summary>
    void CreateRandomTest(int numberQuestions)
    {
        //Create the new Test from FullTest List
        for (int i = 0; i < numberQuestions; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, FullTest.Count);
            Test.Add(FullTest[randomIndex]);
            FullTest.RemoveAt(randomIndex);
        }
    }

    /// <summary>
    /// Every reference is resolved by child index: under RetoFinalGameObject, 0 is the question
    /// panel, 1 the results, 2 the yes/no box and 3 the curtain. Reordering the hierarchy silently
    /// rebinds these fields.
    /// </summary>
    void Start()
    {
        //GameObject task inicialization
        soundManager=transform.GetComponent<Oda1_7_SoundManager>();

        questionsContainerGameObject = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).gameObject;
        resultsContainer = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(1).gameObject;
        salirRetoFinalButton = resultsContainer.transform.GetChild(1).gameObject.GetComponent<Button>();
        mainResultText = resultsContainer.transform.GetChild(2).gameObject.GetComponent<Text>();
        resultPrefabGameObject = resultsContainer.transform.GetChild(3).gameObject;

        backButton = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(0).GetComponent<Button>();
        nextButton = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(1).GetComponent<Button>();
        questionText = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(2).GetComponent<Text>();
        questionNumberText = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>();
        singleAnswerContainer = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(3).gameObject;
        questionElementsGameObject = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(0).GetChild(4).gameObject;

        secondQuestionGameObject = questionElementsGameObject.transform.GetChild(0).gameObject;
        tirdhQuestionGameObject = questionElementsGameObject.transform.GetChild(1).gameObject;
        fourthQuestionGameObject = questionElementsGameObject.transform.GetChild(2).gameObject;
        fifthQuestionGameObject = questionElementsGameObject.transform.GetChild(3).gameObject;
        sixthQuestionGameObject = questionElementsGameObject.transform.GetChild(4).gameObject;
        seventhQuestionGameObject = questionElementsGameObject.transform.GetChild(5).gameObject;
        eighthtQuestionGameObject = questionElementsGameObject.transform.GetChild(6).gameObject;

        yesNoMessageBoxGameObject = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(2).gameObject;
        yesButton = yesNoMessageBoxGameObject.transform.GetChild(1).GetComponent<Button>();
        noButton = yesNoMessageBoxGameObject.transform.GetChild(2).GetComponent<Button>();
        yesNoMessageBoxText = yesNoMessageBoxGameObject.transform.GetChild(3).GetComponent<Text>();

        nextButton.onClick.AddListener(() => { NextQuestion(); });
        backButton.onClick.AddListener(() => { BackQuestion(); });
        salirRetoFinalButton.onClick.AddListener(() => { btnInicioF(); });
        yesButton.onClick.AddListener(() => { YesMethod(); });
        noButton.onClick.AddListener(() => { NoMethod(); });
        cortina = Oda1_7_Menu.RetoFinalGameObject.transform.GetChild(3).gameObject;
    }

    /// <summary>
    /// Restores the layout from before the quiz for the next StartReto. The loop expects respuestas
    /// to hold the five rows that EvaluateTest creates for a five-question test.
    /// </summary>
    void ClearReto()
    {
        //Reiniciar Valores para el Reto
        nextButton.transform.GetChild(0).GetComponent<Text>().text = "Siguiente";
        nextButton.GetComponent<RectTransform>().localPosition = new Vector3(0F, -207F);
        backButton.gameObject.SetActive(false);
        questionsContainerGameObject.SetActive(true);
        resultPrefabGameObject.SetActive(true);
        resultsContainer.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            GameObject obj = (GameObject)respuestas[i];
            Destroy(obj);
        }
        respuestas.Clear();
    }

    /// <summary>
    /// Needs Start to have run, because it uses the cached containers. FillTest has to come before
    /// CreateRandomTest, since it rebuilds the pool that the draw consumes.
    /// </summary>
    public void StartReto()
    {
        //Se inicia el Reto
        print("Inicia reto Final");
        //Sonidos
        soundManager.playSound("Sound_Fondoevaluacion", 0);

        _questionIndex = 0;
        //Fill test with all questions
        FillTest();
        CreateRandomTest(5);

        //Add On Click Events On answers
        foreach (Transform child in singleAnswerContainer.transform)
        {
            // A local copy is taken on each iteration so that each lambda passes its own option
            // index, not the last one.
            int buttonIndex = child.transform.GetSiblingIndex();
            child.gameObject.GetComponent<Button>().onClick.AddListener(() => { SetAnswer(buttonIndex, singleAnswerContainer); });
        }
        //Set first question in the container
        SetQuestions(0);
        // Missing keys read as 0; the ids are stored as text because they become fields of the
        // upload record.
        idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
        idOda = PlayerPrefs.GetInt("IdOda").ToString();
        // These become fields 1 and 6 of the record that btnInicioF builds.
        tiempoInicio = System.DateTime.Now.ToString("HH:mm");
        fecha = System.DateTime.Now.ToString("dd-MM-yyyy");
        trabajando = false;
        temporal.Clear();
        arreglos.Clear();
    }

    /// <summary>
    /// Handles the confirmation box: from the first question it leaves for the menu without
    /// grading, and anywhere else it grades the test.
    /// </summary>
    void YesMethod()
    {
        if (_questionIndex <= 0)
        {
            yesNoMessageBoxGameObject.SetActive(false);
            Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.Menu);
        }
        else
        {
            yesNoMessageBoxGameObject.SetActive(false);
            EvaluateTest();  //Finish the exam evaluating if there is and active question
        }
    }

    void NoMethod()
    {
        yesNoMessageBoxGameObject.SetActive(false);
    }

    void ShowMessageBox(string Message)
    {
        yesNoMessageBoxText.text = Message;
        yesNoMessageBoxGameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the choice on Test[_questionIndex], not on the container, so it relies on the
    /// displayed question matching _questionIndex. The chosen option's three parts turn blue and
    /// the other options black.
    /// </summary>
    void SetAnswer(int answerIndex, GameObject answerContainerGameObject)
    {
        //Mark the selected answer changing the color of the image
        soundManager.playSound("Sound_SeleccionarRespuesta", 1);
        Test[_questionIndex].SetAnswer(answerIndex);
        foreach (Transform child in answerContainerGameObject.transform)
        {
            if (child.transform.GetSiblingIndex() == answerIndex)
            {
                child.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = answerSettedColor;
                child.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Text>().color = answerSettedColor;
                child.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Image>().color = answerSettedColor;
            }
            else
            {
                child.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = defaultAnswerColor;
                child.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Text>().color = defaultAnswerColor;
                child.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Image>().color = defaultAnswerColor;
            }
        }
    }

    /// <summary>
    /// Trace for five questions: indexes 0 to 2 move Next aside, show Back and advance. At index 3
    /// (&gt;= Count-2) the label becomes "Terminar" and the index goes to 4. At index 4 (&gt;=
    /// Count-1) the panel hides and the test is graded.
    /// </summary>
    void NextQuestion()
    {

        if (_questionIndex >= Test.Count - 1)
        {
            questionsContainerGameObject.SetActive(false);
            EvaluateTest();
        }
        else
        {
            if (_questionIndex >= Test.Count - 2)
            {
                nextButton.transform.GetChild(0).GetComponent<Text>().text = "Terminar";
            }
            else
            {
                nextButton.GetComponent<RectTransform>().localPosition = nextButtonPosition;
                backButton.transform.GetChild(0).GetComponent<Text>().text = "Anterior";
                backButton.gameObject.SetActive(true);
            }
            // The clamp keeps the index inside Test even if the branches above change.
            _questionIndex = Mathf.Clamp(_questionIndex + 1, 0, Test.Count - 1);
            SetQuestions(_questionIndex);
        }
    }

    /// <summary>
    /// Going back to index 0 hides Back and centers Next again. Any other step keeps Back visible
    /// and resets the label to "Siguiente", which undoes the "Terminar" set on the last question.
    /// </summary>
    void BackQuestion()
    {
        if (_questionIndex <= 1)
        {
            backButton.transform.GetChild(0).GetComponent<Text>().text = "Inicio";
            nextButton.GetComponent<RectTransform>().localPosition = new Vector3(0F, -207F);
            backButton.gameObject.SetActive(false);
        }
        else
        {
            backButton.gameObject.SetActive(true);
            nextButton.GetComponent<RectTransform>().localPosition = nextButtonPosition;
            nextButton.transform.GetChild(0).GetComponent<Text>().text = "Siguiente";
        }
        // The clamp keeps the index at 0 or above if Back is pressed at the start.
        _questionIndex = Mathf.Clamp(_questionIndex - 1, 0, Test.Count - 1);
        SetQuestions(_questionIndex);
    }

    /// <summary>
    /// Redraws the shared answer container for one question. It hides every extra visual, lets the
    /// question enable its own, writes each option as a fraction, then restores the saved choice's
    /// highlight or clears all the colors.
    /// </summary>
    void SetQuestions(int questionIndex)
    {
        //Hide All Elements in Question Container
        foreach (Transform child in questionElementsGameObject.transform)
        {
            child.gameObject.SetActive(false);
        }
        //Set the Question Number
        questionNumberText.text = (questionIndex + 1) + ".";
        //Set the question text
        questionText.text = Test[questionIndex].GetQuestionText();
        //Set  SpecialQuestion GameObject active if exists with its options.
        Test[questionIndex].SetActiveAnotherGameObjects(true);
        //Set the answers on the objects
        GameObject answerContainer = Test[questionIndex].GetAnswerContainer();
        // Pairs the i-th answer text with the i-th option child, so a question with more texts
        // than buttons throws.
        int answerIndex = 0;
        foreach (string answerText in Test[questionIndex].GetAnserTexts())
        {
            ToFraction(answerText, answerContainer.transform.GetChild(answerIndex).gameObject);
            answerIndex++;
        }

        //If the question has an answer set, show the option selected, otherwise just clear de colors.
        if (Test[questionIndex].GetCurrentAnswers().Count > 0)
        {
            // Only the first stored answer is highlighted.
            SetAnswer(Test[questionIndex].GetCurrentAnswers()[0], answerContainer);
        }
        else
        {
            CleanAnswers(answerContainer);
        }
    }

    void CleanAnswers(GameObject answerContainerGameObject)
    {
        foreach (Transform child in answerContainerGameObject.transform)
        {
            child.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = defaultAnswerColor;
            child.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Text>().color = defaultAnswerColor;
            child.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Image>().color = defaultAnswerColor;
        }
    }

    /// <summary>
    /// Builds one row per question, each 45 units below the previous one, starting at the
    /// template's position. Correct rows become green "Correcto" with "2"; the others keep the
    /// template's text. Example: 3 of 5 correct gives "6/10" and corr = 6.
    /// </summary>
    void EvaluateTest()
    {
        //Foreach question in test, check if it has the correct answers and append the corresponding result to the result panel.
        //Create one response prefab for each question in reto
        GameObject questionResult;
        int currentQuestionindex = 0;
        int rigthQuestions = 0;
        float space = 0;
        foreach (Oda1_7_Question ques in Test)
        {
            // ReviewQuestion is called twice per question; the second call decides the row and the
            // count.
            answersReviewed.Add(ques.ReviewQuestion());//Check all the questions and store the bool result
            questionResult = Instantiate(resultPrefabGameObject);
            // SetParent keeps the world position by default, which is why the local position and
            // scale are set explicitly afterwards.
            questionResult.transform.SetParent(resultsContainer.transform);
            questionResult.GetComponent<RectTransform>().localPosition = new Vector3(resultPrefabGameObject.transform.localPosition.x, resultPrefabGameObject.transform.localPosition.y + space, resultPrefabGameObject.transform.localPosition.z);
            questionResult.transform.localScale = new Vector3(1F, 1F, 1F);
            if (ques.ReviewQuestion())//Check if the current test is correct
            {
                questionResult.GetComponent<Text>().text = "Correcto";
                questionResult.GetComponent<Text>().color = Color.green;
                questionResult.transform.GetChild(0).gameObject.GetComponent<Text>().text = "2";
                rigthQuestions++;
            }
            respuestas.Add(questionResult);
            currentQuestionindex++;
            space -= 45;
        }
        print("rigthQuestions " + rigthQuestions);
        //Setting the result Text
        mainResultText.text = string.Empty + (rigthQuestions*2) + "/" + (Test.Count * 2);
        //Change Activate Game Objects
        resultPrefabGameObject.SetActive(false);
        resultsContainer.SetActive(true);

        corr = rigthQuestions*2;
    }

    /// <summary>
    /// Splits a string like "7/9" into "7" and "9" for the numerator and denominator texts. Without
    /// a '/', fractionArray[1] throws.
    /// </summary>
    void ToFraction(string fraction, GameObject fractionGameObject)
    {
        string[] fractionArray = fraction.Split('/');
        fractionGameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Empty + fractionArray[0];
        fractionGameObject.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = string.Empty + fractionArray[1];
    }

    /// <summary>
    /// Constructor arguments: question text, option fractions, extra visuals, answer container, and
    /// the index of the correct option. For the first question, 1 + 3 + 3 = 7 of 9 pieces are
    /// eaten, leaving "2/9", which is index 1. The other questions have empty text because their
    /// content lives in their extra GameObjects, which Start must already have cached.
    /// </summary>
    void FillTest()
    {
        FullTest = new List<Oda1_7_Question>();
        FullTest.Clear();
        Test.Clear();
        answersReviewed.Clear();

        FullTest.Add(new Oda1_7_Question("Clara compra un panqué, lo parte en 9 pedazos y  lo comparte con sus primos: Felipe se come 1 pedazo, Julieta 3 y Jimena 3.  A Clara le queda:\n" /*Options*/, new string[] { "7/9", "2/9", "1/9" }/*Answers*/, null /*OrOtherGameObject*/, singleAnswerContainer /*AnswerConatiner*/, 1 /*CorrectAnswer*/));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "6/9", "6/3", "8/9" }, new GameObject[] { secondQuestionGameObject }, singleAnswerContainer, 2));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "12/21", "8/7", "16/21" }, new GameObject[] { tirdhQuestionGameObject }, singleAnswerContainer, 2));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "2/5", "5/6", "1/2" }, new GameObject[] { fourthQuestionGameObject }, singleAnswerContainer, 1));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "13/30", "7/5", "3/6" }, new GameObject[] { fifthQuestionGameObject }, singleAnswerContainer, 0));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "11/5", "12/5", "13/5" }, new GameObject[] { sixthQuestionGameObject }, singleAnswerContainer, 1));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "1/4", "2/3", "6/24" }, new GameObject[] { seventhQuestionGameObject }, singleAnswerContainer, 2));
        FullTest.Add(new Oda1_7_Question(string.Empty, new string[] { "3/3", "3/6", "1/6" }, new GameObject[] { eighthtQuestionGameObject }, singleAnswerContainer, 1));
    }

    /// <summary>
    /// Shows the curtain, builds the seven-field record, appends it to the stored queue and starts
    /// the upload.
    /// </summary>
    void btnInicioF()
    {
        cortina.SetActive(true);
        calificacion = corr.ToString();
        tiempoFin = System.DateTime.Now.ToString("HH:mm");
        print("Calificacion " + calificacion);
        // The counter starts at -1 when missing, so the first record gets index 0 after the
        // increment below.
        if (!PlayerPrefs.HasKey("indexOda1_7"))
        {
            PlayerPrefs.SetInt("indexOda1_7", -1);

        }
        PlayerPrefs.SetInt("indexOda1_7", PlayerPrefs.GetInt("indexOda1_7") + 1);
        indexOda9 = PlayerPrefs.GetInt("indexOda1_7");
        cola[0] = indexOda9.ToString();
        cola[1] = tiempoInicio;
        cola[2] = tiempoFin;
        cola[3] = idMiembro;
        cola[4] = idOda;
        cola[5] = calificacion;
        cola[6] = fecha;

        // The queue is one flat comma list, so subirColas recovers record boundaries only by
        // counting seven fields per record.
        var linea = string.Join(",", cola);

        // Joining with a comma only when the queue already has content keeps the list free of a
        // leading empty field.
        if ((PlayerPrefs.GetString("colasOda1_7")).Length > 0)
        {
            PlayerPrefs.SetString("colasOda1_7", PlayerPrefs.GetString("colasOda1_7") + "," + linea);
        }
        else
        {
            PlayerPrefs.SetString("colasOda1_7", linea);
        }
        print("Terminar");
        StartCoroutine(subirColas());
    }
    /// <summary>
    /// Waits for the POST to finish. If the reply text equals the record's index field, the record
    /// is dropped from arreglos so it is not stored again. On an error the record stays queued.
    /// Both paths set trabajando, which releases the waiting loop in subirColas.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        // check for errors
        yield return www;
        if (www.error == null)
        {
            print(www.text);
            if (www.text==temporal[0].ToString())
            {
                arreglos.Remove(temporal);
            }
        }
        else
        {
            print("sajsoijaosdjosdjoasi");
        }
        trabajando = true;
    }
    /// <summary>
    /// Works in three phases: split the stored string into seven-field records, post each record
    /// and wait for its reply, then rewrite the queue from what remains. Example: 14 stored fields
    /// make two records; if only the first record posted (arreglos[1]) is acknowledged, the new
    /// string holds arreglos[0]'s seven fields. It then hides the curtain, resets and returns to
    /// the menu.
    /// </summary>
    IEnumerator subirColas()
    {
        print("subir colas");
        string txtCola;
        txtCola = PlayerPrefs.GetString("colasOda1_7");
        string[] arreglo = txtCola.Split(',');
        trabajando = false;
        for (int i = 0; i < arreglo.Length; i++)
        {

            temporal.Add(arreglo[i]);
            // Every record has exactly as many fields as cola, so reaching that count closes the
            // current group.
            if (temporal.Count == this.cola.Length)
            {
                arreglos.Add(temporal);
                temporal = new ArrayList();
            }

        }
        // Iterating from the end means that removals made in WaitForRequest do not shift the
        // records still to be visited.
        for (int i = arreglos.Count - 1; i >= 0; i--)
        {
            temporal = (ArrayList)arreglos[i];
            trabajando = false;
            StartCoroutine(iniCall());
            // Checks once per frame until WaitForRequest reports that the current request has
            // ended.
            while (trabajando != true)
            {
                yield return null;
            }
        }
        string txtFinal = string.Empty;
        for (int i=0; i<arreglos.Count; i++){
            temporal = (ArrayList)arreglos[i];
            // This local array shadows the cola field; it only rebuilds the text of one remaining
            // record.
            string[] cola = new string[temporal.Count];
            for (int j = 0; j < temporal.Count; j++)
            {
                cola[j] = temporal[j].ToString();
            }
            if (txtFinal != string.Empty)
            {
                txtFinal += ",";
            }
            txtFinal += string.Join(",", cola);
        }
        // If every record was acknowledged, txtFinal is empty and the stored queue is cleared.
        PlayerPrefs.SetString("colasOda1_7", txtFinal);
        cortina.SetActive(false);

        ClearReto();
        Oda1_7_Menu.GoToScenarioStaticMethod(Oda1_7_Menu.Scenarios.Menu);
    }
    /// <summary>
    /// Sends the seven fields of temporal as form fields to the "Server" PlayerPrefs value plus
    /// "user/saveReto". It finishes after one frame and leaves the reply to WaitForRequest.
    /// </summary>
    IEnumerator iniCall()
    {
        print("init cola");
        

        WWWForm form = new WWWForm();
        
        form.AddField("idCola", temporal[0].ToString());
        form.AddField("horaI", temporal[1].ToString());
        form.AddField("horaF", temporal[2].ToString());
        form.AddField("usuario", temporal[3].ToString());
        form.AddField("idOda", temporal[4].ToString());
        form.AddField("calificacion", temporal[5].ToString());
        form.AddField("fecha", temporal[6].ToString());
        
        print(colas.ToString());
        string urlo = PlayerPrefs.GetString("Server") + "user/saveReto";
        WWW www = new WWW(urlo, form);
        print("request ");
        StartCoroutine(WaitForRequest(www));
        yield return null;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A question of the final test: its text, its options (fractions "n/d"), the objects that show
/// its problem (may be null), the container of its answer buttons, the index of the right option
/// and the option chosen (one at most).
/// </summary>
public class Oda1_7_Question
{
    private string questionText;
    private string[] answerTexts;
    private GameObject[] anotherGameObjects;
    private GameObject answerContainer;
    private int correctAnswer;
    private List<int> currentAnswers = new List<int>();

    public Oda1_7_Question(string questionText, string[] answerTexts, GameObject[] anotherGameObjects, GameObject answerContainer, int correctAnswer)
    {
        this.questionText = questionText;
        this.answerTexts = answerTexts;
        this.anotherGameObjects = anotherGameObjects;
        this.answerContainer = answerContainer;
        this.correctAnswer = correctAnswer;
    }

    /// <summary>
    /// Chooses an option, in place of any chosen before.
    /// </summary>
    public void SetAnswer(int answer)
    {
        currentAnswers.Clear();
        currentAnswers.Add(answer);
    }

    public string GetQuestionText()
    {
        return questionText;
    }

    public void SetActiveAnotherGameObjects(bool active)
    {
        if (anotherGameObjects == null)
        {
            return;
        }
        foreach (GameObject go in anotherGameObjects)
        {
            go.SetActive(active);
        }
    }

    public GameObject GetAnswerContainer()
    {
        return answerContainer;
    }

    public string[] GetAnserTexts()
    {
        return answerTexts;
    }

    public List<int> GetCurrentAnswers()
    {
        return currentAnswers;
    }

    /// <summary>
    /// True when the option chosen is the right one; false when none is chosen.
    /// </summary>
    public bool ReviewQuestion()
    {
        return currentAnswers.Count > 0 && currentAnswers[0] == correctAnswer;
    }
}

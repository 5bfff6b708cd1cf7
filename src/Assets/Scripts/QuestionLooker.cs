/*
 * Shows one question full screen: the category name, the points with a "2X " prefix for golden
 * tickets, a golden marker, and either text or text with an image. Only the Parents panel whose
 * index equals the QuestionType value is shown. Awake keeps a single static instance.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Michsky.UI.Heat;

public class QuestionLooker : MonoBehaviour
{
    public TextMeshProUGUI CategorieName;
    public TextMeshProUGUI QuestionOnlyText;
    public TextMeshProUGUI ImageQuestionText;
    public TextMeshProUGUI PointsText;
    public GameObject GoldenQuestion;
    public Image ImageDisplay;
    public List<GameObject> Parents;

    public static QuestionLooker instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("too many Question Lookers");
            Destroy(this);
        }
    }
    public void SetQuestion(Question newQuestion, string CatName, bool goldenTicket = false)
    {
        this.CategorieName.text = CatName;
        // For example, a golden 400-point question shows "2X 400".
        this.PointsText.text = (goldenTicket ? "2X ": "") + newQuestion.pointWorth;
        GoldenQuestion.SetActive(goldenTicket);
        ChangeQuestionType((int)newQuestion.Type);

        // Text questions leave ImageDisplay untouched, so it keeps the last sprite while its panel
        // is hidden.
        switch (newQuestion.Type)
        {
            case QuestionType.Text:
                QuestionOnlyText.text = newQuestion.questionText;
                break;
            case QuestionType.Image:
                ImageQuestionText.text = newQuestion.questionText;
                ImageDisplay.sprite = newQuestion.image;
                // Keeps the image's proportions inside the Image rect.
                ImageDisplay.preserveAspect = true;
                break;

        }
    }
    public void ChangeQuestionType(int value)
    {
        for (int i = 0; i < Parents.Count; i++)
        {
            // An index outside the list hides every panel.
            Parents[i].SetActive(i == value);
        }
    }
}

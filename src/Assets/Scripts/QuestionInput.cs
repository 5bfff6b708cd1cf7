/*
 * Editor form for one question. currentType is the QuestionType as an int and also the index into
 * QuesitonTypes, whose matching panel alone is shown. LoadQuestion fills the form from a Question,
 * SelectImage picks an image through FileLoader, and GiveQuestion reads the form back into a new
 * Question. Reset clears the form to type 0 with a given point value before a category is loaded.
 */
using System.Collections.Generic;
using Michsky.UI.Heat;
using TMPro;
using UnityEngine;

public class QuestionInput : MonoBehaviour
{
    public TMP_InputField points;
    public TMP_InputField QuestionsOnlyText;
    public TMP_InputField ImageQuestionText;
    public Sprite returnImage;
    public FileLoader fileLoader;
    public BoxButtonManager imageButton;
    public List<GameObject> QuesitonTypes;
    private int currentType;

    public Question GiveQuestion()
    {
        // Text that is not a valid int gives 0 points. returnImage goes in even for text questions
        // and holds whatever was last loaded or picked since the last Reset.
        return new Question()
        {
            pointWorth = int.TryParse(points.text, out var worth) ? worth : 0,
            Type = (QuestionType)currentType,
            questionText = getCurrentQuestionText(),
            image = returnImage,
        };

    }

    public void LoadQuestion(Question newQuestion)
    {
        currentType = (int)newQuestion.Type;
        points.text = newQuestion.pointWorth.ToString();
        // Switches panels before filling. Only the field for the loaded type is written, and the
        // other keeps its Reset value.
        ChangeQuestionType(currentType);
        switch (currentType)
        {
            case (int)QuestionType.Text:
                QuestionsOnlyText.text = newQuestion.questionText;
                break;
            case (int)QuestionType.Image:
                ImageQuestionText.text = newQuestion.questionText;
                imageButton.buttonBackground = newQuestion.image;
                returnImage = newQuestion.image;
                imageButton.UpdateUI();
                break;
            default:
                break;
        }
    }

    public void SelectImage()
    {

        // LoadImageFile returns null when the picker is cancelled, which also clears the stored
        // image and the button background.
        returnImage = fileLoader.LoadImageFile();



        imageButton.buttonBackground = returnImage;
        imageButton.UpdateUI();

        
    }

    public void ChangeQuestionType(int value)
    {
        currentType = value;
        for (int i = 0; i < QuesitonTypes.Count; i++)
        {
            // Exactly one panel is active, and a value outside the list hides all of them.
            QuesitonTypes[i].SetActive(i == value);
        }
    }

    private string getCurrentQuestionText()
    {
        switch (currentType)
        {
            case (int)QuestionType.Text:
                return QuestionsOnlyText.text;
            case (int)QuestionType.Image:
                return ImageQuestionText.text;
            default:
                // Types other than Text and Image have no input field here.
                return "This reall shouldnt be here";

        }
    }

    public void Reset(int points)
    {
        currentType = 0;
        ChangeQuestionType(currentType);
        this.points.text = points.ToString();
        this.QuestionsOnlyText.text = "";
        this.ImageQuestionText.text = "";
        this.returnImage = null;
        this.imageButton.buttonBackground = null;
        this.imageButton.UpdateUI();
    }
}

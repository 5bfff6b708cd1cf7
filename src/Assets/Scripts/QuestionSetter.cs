/*
 * Question editor for one category. EditCategorie resets the QuestionInput forms and loads the
 * category's questions and name. SaveCategorie rebuilds the question list from the forms and
 * writes the category back to Manager by id. Awake keeps a single static instance.
 */
using UnityEngine;
using TMPro;

public class QuestionSetter : MonoBehaviour
{
    public QuestionInput[] Questions;
    public TMP_InputField Header;
    public Categorie currentCategorie;



    public static QuestionSetter instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogError("too many Question Setters");
            Destroy(this);
        }
    }
    public void EditCategorie(Categorie newTarget)
    {
        currentCategorie = newTarget;
        ResetLayout();
        // Loads as many questions as the category has, so Questions needs at least that many
        // forms. A new category has none and keeps the reset defaults.
        for (int i = 0; i < currentCategorie.questions.Count; i++)
        {
            Questions[i].LoadQuestion(currentCategorie.questions[i]);
        }

        Header.text = newTarget.categorieName;
    }

    public void SaveCategorie()
    {
        // The list is always replaced with exactly QuestionCount questions, one per form, even if
        // fewer were loaded.
        currentCategorie.questions.Clear();
        for (int i = 0; i < Manager.QuestionCount; i++)
        {
            currentCategorie.questions.Add(Questions[i].GiveQuestion());
        }
        if (Header.text == "")
        {
            currentCategorie.categorieName = "No Name Category";
        }
        else
        {
            currentCategorie.categorieName = Header.text;
        }
        // Replaces the entry with the same id; no sort starts here, since EndEditQuestions does
        // that.
        Manager.instance.UpdateCategory(currentCategorie);
    }

    private void ResetLayout()
    {
        for (int i = 0; i < Manager.QuestionCount; i++)
        {
            // Sets default points of 200, 300, 400, 500 and 600.
            Questions[i].Reset(200 + (i * 100));
        }
    }
}

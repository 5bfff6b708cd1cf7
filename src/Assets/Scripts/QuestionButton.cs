/*
 * One question cell on the board. SetButtonQuestion stores the question, its category name and
 * golden flag. OnPress disables the cell, switches to the question view and passes those three
 * values to QuestionLooker, and ReEnable makes the cell usable again for the next board.
 */
using UnityEngine;
using Michsky.UI.Heat;

public class QuestionButton : MonoBehaviour
{
    private PanelButton butt;
    private Question myQuestion;
    private string CategorieName;
    private bool goldenQuestion;
    void Awake()
    {
        butt = this.GetComponent<PanelButton>();
    }
    public void SetButtonQuestion(Question newQuestion, string CatName, bool goldenTicket = false)
    {
        myQuestion = newQuestion;
        goldenQuestion = goldenTicket;
        // Only golden cells have their label overwritten with the point value; others keep the
        // text the PanelButton already shows.
        if (goldenTicket)
        {
            butt.buttonText = myQuestion.pointWorth.ToString();
        }
        butt.UpdateUI();
        CategorieName = CatName;
    }
    public void OnPress()
    {
        // Disabling on press means each cell opens once per board, until NewBoard or
        // CategorieSetter re-enables it.
        butt.IsInteractable(false);
        butt.UpdateUI();
        Manager.instance.SwitchToViewQuesitons();
        QuestionLooker.instance.SetQuestion(myQuestion, CategorieName, goldenQuestion);

    }    
    public void Disable()
    {
        butt.IsInteractable(false);
        butt.UpdateUI();
    }

    public void ReEnable()
    {
        if (butt == null)
            Debug.Log("no button found: " + this.name);
        butt.IsInteractable(true);
        butt.UpdateUI();
    }

}

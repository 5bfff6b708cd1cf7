/*
 * Fills one board column. It shows the category name, picks goldenTickets distinct random button
 * indices, and re-enables every question button. Each button is then either disabled for a
 * placeholder or empty category, or given its question and golden flag.
 */
using UnityEngine;
using TMPro;
using Michsky.UI.Heat;
using System.Linq;

public class CategorieSetter : MonoBehaviour
{
    public TextMeshProUGUI butt;
    private Categorie myCategorie;
    public QuestionButton[] myButtons;
    public void SetCategorie(Categorie newCategorie, int goldenTickets = 0)
    {
        if (this.butt == null)
        {
            Debug.Log("PanelButton doesnt exist: " + this.name);
        }
        myCategorie = newCategorie;
        this.butt.text = newCategorie.categorieName;

        // Filled with -1 so that no real index from 0 to Length-1 counts as already picked. For
        // example, with goldenTickets 1 and 5 buttons, golden becomes {r} with r between 0 and 4.
        int[] golden = Enumerable.Repeat(-1, goldenTickets).ToArray();
        //randomChoose
        for (int i = 0; i < goldenTickets; i++)
        {
            var r = UnityEngine.Random.Range(0, myButtons.Length);
            while (golden.Contains(r))
            {
                r = UnityEngine.Random.Range(0, myButtons.Length);
            }
            golden[i] = r;
        }

        for (int i = 0; i < myButtons.Length; i++)
        {
            myButtons[i].ReEnable();
            // "X" is the name CreateEmptyCategorie gives placeholders. Question i goes to button
            // i, so questions must hold at least as many entries as myButtons.
            if (myCategorie.categorieName == "X" || myCategorie.questions.Count == 0)
            {
                myButtons[i].Disable();
            }
            else
            {
                // The picks are distinct, so an index appears at most once, and that marks the
                // button golden.
                myButtons[i].SetButtonQuestion(myCategorie.questions[i], myCategorie.categorieName, golden.Where(W => W == i).Count() == 1);
            }

        }

    }
}

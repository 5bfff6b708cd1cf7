/*
 * Holds the central game state and switches screens, with one static instance. Categories holds
 * categories not yet played and UsedCategories those already put on a board. NewBoard moves up to
 * CategorieCount categories from the front of Categories into UsedCategories and gives them, with
 * golden-ticket counts, to the CatButtons columns, while Reset moves them all back. Every change
 * of order or membership goes through SortCategorys, which renumbers boards, raises
 * UpdateCategories so each Cate refreshes, and one frame later reorders the Cate objects to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Michsky.UI.Heat;
using UnityEngine;

public class Manager : MonoBehaviour
{
    public List<Categorie> Categories;
    public List<Categorie> UsedCategories;
    public CategorieSetter[] CatButtons;
    public QuestionButton[] QuestionButtons;
    /// <summary>
    /// CategorieCount is both the number of columns per board and the group size used for
    /// boardNumber; QuestionCount is the number of questions per category.
    /// </summary>
    public static int CategorieCount = 6;
    public static int QuestionCount = 5;
    public static Manager instance;
    public GameObject MainGameScreen;
    public GameObject DoneScreen;
    public GameObject PreGameScreen;
    public GameObject QuestionsEditScreen;
    public GameObject QuestionViewScreen;
    public bool done;
    private bool useGoldenTicket = true;

    /// <summary>
    /// Raised by the sort coroutine, and each Cate subscribes in Init.
    /// </summary>
    public Action UpdateCategories;

    private void Awake()
    {
        if (instance == null)
        {
            // Seeds eight placeholder categories named "1" to "8". They are not named "X", so
            // their default questions are playable, and their ids come from IdGenerator so they
            // never clash with new ones.
            for (int i = 0; i < 8; i++)
            {
                Categorie newCat = CreateEmptyCategorie();
                newCat.categorieName = (i + 1).ToString();
                newCat.id = IdGenerator.GetUniqueID();
                Categories.Add(newCat);

            }
            instance = this;
        }
        else
        {
            Debug.LogError("TOO MANY MANAGERS");
            // Only this component is destroyed, not its GameObject.
            Destroy(this);
        }
    }
    private void Start()
    {
        done = false;
        PreGameScreen.SetActive(true);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
    }

    public void SwitchToViewQuesitons()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(true);
    }
    public void EndViewQuestions()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(true);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
    }
    public void SwitchToEditQuesitons()
    {
        PreGameScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(true);
        QuestionViewScreen.SetActive(false);
    }
    public void EndEditQuestions()
    {
        PreGameScreen.SetActive(true);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
        SortCategorys();
    }
    public void Exit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Used categories are appended after the ones still remaining, so the play order changes after
    /// a reset.
    /// </summary>
    public void Reset()
    {
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(false);
        foreach (var item in UsedCategories)
        {
            Categories.Add(item);
        }
        UsedCategories.Clear();
        PreGameScreen.SetActive(true);
        SortCategorys();
        done = false;
    }
    public void NewBoard()
    {
        PreGameScreen.SetActive(false);
        QuestionsEditScreen.SetActive(false);
        QuestionViewScreen.SetActive(false);
        DoneScreen.SetActive(false);
        MainGameScreen.SetActive(true);

        // Searches the scene only when no buttons were assigned.
        if (QuestionButtons.Length == 0)
        {
            QuestionButtons = FindObjectsOfType<QuestionButton>();
        }

        foreach (var cb in QuestionButtons)
        {
            cb.ReEnable();
        }
        Categorie[] newCats = new Categorie[CategorieCount];


        int UsedCategorieCount = CategorieCount;
        bool finished = true;
        // Handles fewer than a full board: with 8 categories and 6 columns, the first board takes
        // 6 and the second takes the last 2 with finished false. With none left, the done screen
        // shows and the Ctrl+R shortcut stops.
        if (Categories.Count < CategorieCount)
        {
            if (Categories.Count == 0)
            {
                MainGameScreen.SetActive(false);
                DoneScreen.SetActive(true);
                done = true;
                return;
            }
            UsedCategorieCount = Categories.Count;
            finished = false;

        }
        for (int i = 0; i < UsedCategorieCount; i++)
        {
            // Always takes the front element, so boards follow the current list order.
            newCats[i] = Categories[0];
            Categories.Remove(newCats[i]);
            UsedCategories.Add(newCats[i]);
        }



        // Sets every column to a placeholder first, so columns past UsedCategorieCount show
        // disabled buttons instead of the previous board's questions.
        if (!finished)
        {
            foreach (var button in CatButtons)
            {
                button.SetCategorie(CreateEmptyCategorie());
            }
        }

        //golden Ticket Logic
        int ticketCount = UsedCategorieCount / 3;

        // Gives one ticket per three categories, rounded down: 6 categories get 2 tickets and 2
        // get none. Tickets are drawn independently, so two can land on the same column, which
        // then gets two golden buttons.
        int[] golden = new int[useGoldenTicket ? ticketCount : 0];
        //randomChoose
        if (useGoldenTicket)
        {
            for (int i = 0; i < ticketCount; i++)
            {
                golden[i] = UnityEngine.Random.Range(0, UsedCategorieCount);
            }
        }

        //actually set categories
        for (int i = 0; i < UsedCategorieCount; i++)
        {
            // Passes how many tickets landed on column i, and CategorieSetter then picks that many
            // distinct buttons.
            CatButtons[i].SetCategorie(newCats[i], golden.Where(w => w == i).Count());
        }

    }


    private void Update()
    {
        if (!done)
        {
            // Ctrl+R draws a new board. The two halves let either key be the one pressed last
            // while the other is held, and only left Control counts.
            if ((Input.GetKey(KeyCode.R) && Input.GetKeyDown(KeyCode.LeftControl)) || (Input.GetKeyDown(KeyCode.R) && Input.GetKey(KeyCode.LeftControl)))
                NewBoard();

        }
    }
    /// <summary>
    /// Builds a placeholder named "X" with id and boardNumber -1, which CategorieSetter fully
    /// disables. Its points rise 200, 400, 600, 800, 1000.
    /// </summary>
    public Categorie CreateEmptyCategorie()
    {
        var questions = new List<Question>();
        for (int i = 0; i < QuestionCount; i++)
        {
            questions.Add(new Question()
            {
                Type = QuestionType.Text,
                questionText = "Who is the smartest one in the room?",
                pointWorth = 200 + (i * 200),
            });
        }
        return new Categorie()
        {
            questions = questions,
            categorieName = "X",
            id = -1,
            boardNumber = -1
        };
    }

    public void ToogleGoldenTicket()
    {
        useGoldenTicket = !useGoldenTicket;
    }
    public void AddCategory(Categorie newCat)
    {
        Categories.Add(newCat);
        SortCategorys();
    }

    public void RemoveCategory(Categorie newCat)
    {
        Categories.Remove(newCat);
        SortCategorys();
    }

    public void SortCategorys()
    {
        // Runs as a coroutine because the sibling reordering waits one frame after the
        // renumbering.
        StartCoroutine(SortCategorysPrivate());
    }

    IEnumerator SortCategorysPrivate()
    {
        //recalculate catergory numbers
        var listcopy = new List<Categorie>();
        for (int i = 0; i < Categories.Count; i++)
        {
            Categorie item = Categories[i];
            // Integer division groups the list into board-sized runs: with CategorieCount 6,
            // indices 0 to 5 get board 1 and 6 to 11 get board 2.
            item.boardNumber = 1 + i / CategorieCount;
            listcopy.Add(item);
        }

        // The list is rebuilt from the values just written, so each entry carries its new
        // boardNumber.
        Categories = listcopy;
        if (UpdateCategories != null)
        {
            UpdateCategories();
        }
        // Waits one frame, so objects removed with Destroy during the current frame are gone
        // before FindObjectsOfType runs.
        yield return 0;
        var cats = FindObjectsOfType<Cate>();

        //Make Sorting List:
        List<Cate> orderindex = new List<Cate>();
        // Expects one Cate per category. Position i takes the Cate whose category id matches
        // Categories[i], and First throws if none matches.
        for (int i = 0; i < cats.Length; i++)
        {
            orderindex.Add(cats.First(w => w.myCategorie.id == Categories[i].id));
        }

        //sort after sorting list
        for (int i = 0; i < orderindex.Count; i++)
        {
            // Sibling index follows list position, so the editor list shows categories in play
            // order.
            orderindex[i].transform.SetSiblingIndex(i);   
        }
    }
    public void UpdateCategory(Categorie toUpdate)
    {
        // Replaces the entry with the same id, and First throws when that id is missing.
        Categories[Categories.IndexOf(Categories.First(w => w.id == toUpdate.id))] = toUpdate;
    }
    public Categorie GetUpdatedCategory(Categorie oldCategory)
    {
        return Categories.First(w => w.id == oldCategory.id);
    }
    /// <summary>
    /// Moves an item so it ends up directly after the element that was at toInsert. For example,
    /// [A,B,C,D] with (3,1) gives [A,B,D,C], and with (0,2) gives [B,C,A,D]. The +1 makes up for
    /// the removal coming after the target when an item moves up.
    /// </summary>
    public void MoveElementTo<T>(List<T> list, int toRemove, int toInsert)
    {
        if (toRemove > toInsert)
        {
            T item = list[toRemove];
            list.RemoveAt(toRemove);
            list.Insert(toInsert + 1, item);
        }
        else
        {
            T item = list[toRemove];
            list.RemoveAt(toRemove);
            list.Insert(toInsert, item);
        }
    }

    public void SwitchGameobjects(Cate DraggedObject)
    {
        var Holder = FindObjectsOfType<Cate>().ToList();
        Holder.Remove(DraggedObject);
        if (Holder.Count == 0)
        {
            return;
        }

        Vector3 MousePos = Input.mousePosition;
        // Sorting by distance descending and taking Last picks the entry nearest the mouse;
        // positions are compared directly with Input.mousePosition.
        var TargetObject = Holder.OrderByDescending(w => Vector3.Distance(w.transform.position, MousePos)).Last();


        int aIndex = Categories.IndexOf(DraggedObject.myCategorie);
        int bIndex = Categories.IndexOf(TargetObject.myCategorie);

        // A drop above the target inserts after the element before it, which is just before the
        // target. When the target is first, bIndex becomes 1 and toInsert 0, so an item dragged
        // from further down lands at index 1, directly after the target.
        if (MousePos.y - TargetObject.transform.position.y > 0)
        {
            if (bIndex == 0)
            {
                bIndex++;

            }
            //go Higher
            MoveElementTo(Categories, aIndex, bIndex - 1);
        }
        else
        {
            // A drop on or below the target's height places the dragged item directly after the
            // target.
            MoveElementTo(Categories, aIndex, bIndex);
        }


        SortCategorys();
    }
}

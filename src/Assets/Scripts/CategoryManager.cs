/*
 * Keeps the editor list of Cate entries in step with Manager.Categories. Start spawns one entry
 * per existing category and sorts. AddCategory() creates a new named category from the input field
 * and opens it in the question editor. ClearCategorys removes every entry together with its
 * category. Awake keeps one static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Michsky.UI.Heat;
using TMPro;
using System.Linq;

public class CategoryManager : MonoBehaviour
{

    private Manager man;
    public TMP_InputField field;
    public QuestItem warning;
    public GameObject CategoryPrefab;
    public GameObject PrefabParent;
    public static CategoryManager instance;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Only the component is destroyed, not its GameObject.
            Destroy(this);
        }
    }
    private void Start()
    {
        man = Manager.instance;
        foreach (var item in man.Categories)
        {
            AddCategory(item);
        }
        man.SortCategorys();
    }
    public void AddCategory()
    {
        // Names must be non-empty and must not exactly match, case-sensitively, any name already
        // in Manager.Categories.
        if (!man.Categories.Select(w => w.categorieName).Contains(field.text) && field.text != "")
        {
            Categorie tempCat = new Categorie();
            tempCat.categorieName = field.text;
            tempCat.questions = new List<Question>();
            tempCat.id = IdGenerator.GetUniqueID();
            // Manager adds the category and starts a sort, and the sort coroutine sets sibling
            // order one frame later, so SetAsFirstSibling below holds only until then.
            man.AddCategory(tempCat);
            //Actual Spawn
            GameObject curObject = Instantiate(CategoryPrefab, Vector3.zero, Quaternion.identity, PrefabParent.transform);
            curObject.transform.GetComponent<Cate>().Init(tempCat);
            curObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
            curObject.transform.SetAsFirstSibling();
            field.text = "";
            // The new category starts with no questions and goes straight to the editor, where
            // SaveCategorie fills it.
            Manager.instance.SwitchToEditQuesitons();
            QuestionSetter.instance.EditCategorie(tempCat);
        }
        else
        {
            if(field.text == "")
            {
                warning.questText = "Input field is empty";
            }
            else
            {
                warning.questText = "Category already exists";
            }
            warning.AnimateQuest();

        }
    }
    public void AddCategory(Categorie newCat)
    {
        GameObject curObject = Instantiate(CategoryPrefab, Vector3.zero, Quaternion.identity, PrefabParent.transform);
        curObject.transform.GetComponent<Cate>().Init(newCat);
        curObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
    }

    public void ClearCategorys()
    {
        // Die also removes each category from Manager.Categories, so every category that has an
        // entry leaves the list.
        var cats = FindObjectsOfType<Cate>();
        foreach (var item in cats)
        {
            item.Die();
        }
    }


}

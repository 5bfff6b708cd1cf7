// The host's part of Unity: builds the game's scene in code as its scene file would hold it, turns typed commands
// into the clicks, keys and drags a player would give, runs a frame after each and prints the screen that shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Michsky.UI.Heat;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Top of the built hierarchy; public so the tests can destroy the whole scene after each run.
    /// </summary>
    public static GameObject root;
    /// <summary>
    /// Kept for Screen, which prints the bar's value, and for the bar's change handler set in
    /// Build.
    /// </summary>
    static Scrolling scrolling;
    /// <summary>
    /// Target of the debug command.
    /// </summary>
    static DebugThing debugger;

    /// <summary>
    /// Wires every reference the scripts read before any of them runs, then switches the scene on
    /// and returns the first screen.
    /// </summary>
    public static string Build()
    {
        root = new GameObject("Scene");
        // With the root inactive, AddComponent enables nothing, so no Awake or OnEnable sees a
        // half-built scene; they all run at the SetActive(true) below.
        root.SetActive(false);
        var manager = Add<Manager>("Manager", root);
        // Set before activation so these collections are not null when the scripts first run.
        manager.Categories = new List<Categorie>();
        manager.UsedCategories = new List<Categorie>();
        manager.QuestionButtons = new QuestionButton[0];
        var pre = manager.PreGameScreen = Child("PreGameScreen", root);
        var edit = manager.QuestionsEditScreen = Child("QuestionsEditScreen", root);
        var main = manager.MainGameScreen = Child("MainGameScreen", root);
        var view = manager.QuestionViewScreen = Child("QuestionViewScreen", root);
        manager.DoneScreen = Child("DoneScreen", root);

        var categories = pre.AddComponent<CategoryManager>();
        categories.field = Add<TMP_InputField>("Field", pre);
        categories.warning = Add<QuestItem>("Warning", pre);
        categories.PrefabParent = Child("List", pre);
        var prefabs = Child("Prefabs", root);
        // Inactive, so the template entry under it never awakes or updates; only its clones, made
        // under the list, run.
        prefabs.SetActive(false);
        // The entry's fields point at its own components and children; Instantiate remaps such
        // fields so each clone points at its own copies.
        var entry = Add<Cate>("Entry", prefabs);
        entry.LayoutElement = entry.gameObject.AddComponent<LayoutElement>();
        entry.gameObject.AddComponent<CateDragHandler>().cat = entry;
        entry.button = Add<ButtonManager>("Button", entry.gameObject);
        entry.BoardNumber = Add<TextMeshProUGUI>("BoardNumber", entry.gameObject);
        entry.background = Child("Background", entry.gameObject);
        entry.background.SetActive(false);
        categories.CategoryPrefab = entry.gameObject;
        scrolling = pre.AddComponent<Scrolling>();
        scrolling.target = categories.PrefabParent;
        scrolling.bar = Add<Scrollbar>("Scrollbar", pre);
        // The bar only reports a change, so Scroll runs when the value actually differs, not on
        // every assignment.
        scrolling.bar.onValueChanged = value => scrolling.Scroll();

        var setter = edit.AddComponent<QuestionSetter>();
        setter.Header = Add<TMP_InputField>("Header", edit);
        var fileLoader = Add<FileLoader>("FileLoader", edit);
        setter.Questions = new QuestionInput[Manager.QuestionCount];
        for (int i = 0; i < setter.Questions.Length; i++)
        {
            var input = setter.Questions[i] = Add<QuestionInput>("Question", edit);
            input.points = Add<TMP_InputField>("Points", input.gameObject);
            var textPanel = Child("TextPanel", input.gameObject);
            var imagePanel = Child("ImagePanel", input.gameObject);
            input.QuestionsOnlyText = Add<TMP_InputField>("Text", textPanel);
            input.ImageQuestionText = Add<TMP_InputField>("Text", imagePanel);
            input.imageButton = Add<BoxButtonManager>("ImageButton", imagePanel);
            // Order matters: Shown and Screen take index 1 as the image panel and index 0 as the
            // text panel.
            input.QuesitonTypes = new List<GameObject> { textPanel, imagePanel };
            // All inputs share the one FileLoader on the edit screen.
            input.fileLoader = fileLoader;
        }

        manager.CatButtons = new CategorieSetter[Manager.CategorieCount];
        for (int c = 0; c < manager.CatButtons.Length; c++)
        {
            var column = manager.CatButtons[c] = Add<CategorieSetter>("Column", main);
            column.butt = Add<TextMeshProUGUI>("Header", column.gameObject);
            column.myButtons = new QuestionButton[Manager.QuestionCount];
            for (int q = 0; q < column.myButtons.Length; q++)
            {
                var button = Child("Question", column.gameObject);
                // Point labels grow by 200 down the column: q = 0 gives "200", q = 4 gives "1000".
                button.AddComponent<PanelButton>().buttonText = (200 * (q + 1)).ToString();
                column.myButtons[q] = button.AddComponent<QuestionButton>();
            }
        }

        var looker = view.AddComponent<QuestionLooker>();
        looker.CategorieName = Add<TextMeshProUGUI>("Category", view);
        looker.PointsText = Add<TextMeshProUGUI>("Points", view);
        looker.GoldenQuestion = Child("Golden", view);
        var text = Child("TextPanel", view);
        var image = Child("ImagePanel", view);
        looker.QuestionOnlyText = Add<TextMeshProUGUI>("Text", text);
        looker.ImageQuestionText = Add<TextMeshProUGUI>("Text", image);
        looker.ImageDisplay = Add<Image>("Image", image);
        // Same order as the inputs' panels: index 1 is the image panel that Screen checks.
        looker.Parents = new List<GameObject> { text, image };
        debugger = Add<DebugThing>("Debugger", root);

        // Refresh walks each object's components, then its children in creation order, so Awake
        // and OnEnable run top-down through the scene; Start and Update wait for the frame below.
        root.SetActive(true);
        return Frame();
    }

    /// <summary>
    /// Runs one command against the live scripts the way a player's input would reach them, then
    /// runs a frame and returns the screen it leaves.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Split(' ');
        // Number throws on a missing or non-numeric word; Rest yields an empty string past the
        // end. For "text 0 Capital of France?", Number(1) is 0 and Rest(2) is "Capital of
        // France?".
        int Number(int index) => int.Parse(words[index]);
        string Rest(int from) => string.Join(" ", words.Skip(from));
        var manager = Manager.instance;
        var setter = QuestionSetter.instance;
        try
        {
            switch (words[0])
            {
                case "add":
                    // A bare "add" hands AddCategory an empty name.
                    CategoryManager.instance.field.text = Rest(1);
                    CategoryManager.instance.AddCategory();
                    break;
                case "edit": Entry(Number(1)).EditMe(); break;
                case "delete": Entry(Number(1)).Die(); break;
                // A drag is replayed as three events: the mouse starts on the dragged entry and
                // ends on the target entry's position, which Frame set from its row.
                case "drag":
                    var handler = Entry(Number(1)).GetComponent<CateDragHandler>();
                    var target = Entry(Number(2)).transform.position;
                    Input.mousePosition = handler.transform.position;
                    handler.OnBeginDrag(new PointerEventData());
                    Input.mousePosition = target;
                    handler.OnDrag(new PointerEventData());
                    handler.OnEndDrag(new PointerEventData());
                    break;
                case "clear": CategoryManager.instance.ClearCategorys(); break;
                case "name": setter.Header.text = Rest(1); break;
                case "points": setter.Questions[Number(1)].points.text = Rest(2); break;
                case "type": setter.Questions[Number(1)].ChangeQuestionType(Number(2)); break;
                case "text": Shown(setter.Questions[Number(1)]).text = Rest(2); break;
                case "image": setter.Questions[Number(1)].SelectImage(); break;
                case "save": setter.SaveCategorie(); break;
                case "close": manager.EndEditQuestions(); break;
                case "board": manager.NewBoard(); break;
                case "ctrl+r":
                    // Both keys are held and R pressed for this one frame only; RunFrame clears
                    // them after Update.
                    Input.held.AddRange(new[] { KeyCode.LeftControl, KeyCode.R });
                    Input.pressed.Add(KeyCode.R);
                    break;
                case "press":
                    var button = manager.CatButtons[Number(1)].myButtons[Number(2)];
                    // A locked button, shown in parentheses, is not pressed.
                    if (button.GetComponent<PanelButton>().interactable)
                        button.OnPress();
                    break;
                case "back": manager.EndViewQuestions(); break;
                case "reset": manager.Reset(); break;
                case "golden": manager.ToogleGoldenTicket(); break;
                // The wheel delta lasts one frame; RunFrame resets it to zero.
                case "scroll": Input.mouseScrollDelta = new Vector2(0, float.Parse(words[1])); break;
                case "debug": debugger.DebugMessage(); break;
                case "exit": manager.Exit(); break;
                default: Debug.Log("Unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // An exception from a command is printed as an Error line and a frame still runs, so
            // the session goes on.
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
        return Frame();
    }

    /// <summary>
    /// Runs Start, Update and due coroutines, then lays out the category list, then prints the
    /// screen.
    /// </summary>
    static string Frame()
    {
        PlayerLoop.RunFrame();
        int row = 0;
        // Each entry not marked ignoreLayout takes the next row, 100 units below the last: rows 0,
        // 1, 2 sit at y 0, -100, -200; an ignored entry keeps its place and takes no row number.
        for (int i = 0; i < list.childCount; i++)
            if (!list.GetChild(i).GetComponent<LayoutElement>().ignoreLayout)
                list.GetChild(i).localPosition = new Vector3(0, -100 * row++, 0);
        return Screen();
    }

    /// <summary>
    /// Prints the first active screen, checked in this order; if none is active the result is
    /// empty.
    /// </summary>
    static string Screen()
    {
        var manager = Manager.instance;
        var screen = new StringBuilder();
        if (manager.PreGameScreen.activeSelf)
        {
            // Lists every child in sibling order, ignored-layout ones too; the number printed is
            // the index Entry takes, e.g. "0. board 1: 1".
            for (int i = 0; i < list.childCount; i++)
            {
                var cate = list.GetChild(i).GetComponent<Cate>();
                screen.AppendLine($"{i}. board {cate.BoardNumber.text}: {cate.button.buttonText}");
            }
            screen.AppendLine($"scroll {scrolling.bar.value}");
        }
        else if (manager.QuestionsEditScreen.activeSelf)
        {
            screen.AppendLine("Edit: " + QuestionSetter.instance.Header.text);
            foreach (var question in QuestionSetter.instance.Questions)
            {
                var image = question.QuesitonTypes[1].activeSelf;
                // e.g. "200 image: Whose flag? [image 3x2]" for an image question with a 3 by 2
                // sprite.
                screen.AppendLine($"{question.points.text} {(image ? "image" : "text")}: {Shown(question).text}{(image ? Size(question.imageButton.buttonBackground) : "")}");
            }
        }
        else if (manager.MainGameScreen.activeSelf)
        {
            // Locked buttons are wrapped in parentheses, e.g. "1: 200 (400) 600".
            foreach (var column in manager.CatButtons)
                screen.AppendLine(column.butt.text + ": " + string.Join(" ", column.myButtons
                    .Select(b => b.GetComponent<PanelButton>())
                    .Select(b => b.interactable ? b.buttonText : "(" + b.buttonText + ")")));
        }
        else if (manager.QuestionViewScreen.activeSelf)
        {
            var looker = QuestionLooker.instance;
            var image = looker.Parents[1].activeSelf;
            // e.g. "Quiz for 300", with ", golden" appended when the golden marker is active.
            screen.AppendLine($"{looker.CategorieName.text} for {looker.PointsText.text}{(looker.GoldenQuestion.activeSelf ? ", golden" : "")}");
            screen.AppendLine((image ? looker.ImageQuestionText : looker.QuestionOnlyText).text + (image ? Size(looker.ImageDisplay.sprite) : ""));
        }
        else if (manager.DoneScreen.activeSelf)
            screen.AppendLine("Done: every category was played");
        return screen.ToString();
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() => Child(name, parent).AddComponent<T>();
    /// <summary>
    /// Looked up on each use through CategoryManager.instance.
    /// </summary>
    static Transform list => CategoryManager.instance.PrefabParent.transform;
    /// <summary>
    /// The index counts the list's children in their current order, the same numbers Screen prints.
    /// </summary>
    static Cate Entry(int index) => list.GetChild(index).GetComponent<Cate>();
    /// <summary>
    /// Chooses the field of the panel that is active: the image one when index 1 is on.
    /// </summary>
    static TMP_InputField Shown(QuestionInput question) => question.QuesitonTypes[1].activeSelf ? question.ImageQuestionText : question.QuestionsOnlyText;
    /// <summary>
    /// No sprite adds nothing; otherwise the texture's size is added, e.g. " [image 3x2]".
    /// </summary>
    static string Size(Sprite sprite) => sprite == null ? "" : $" [image {sprite.texture.width}x{sprite.texture.height}]";
}

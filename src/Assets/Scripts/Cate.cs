/*
 * Cate is the editor-list entry for one category. Init binds it to a Categorie and subscribes it
 * to Manager.UpdateCategories, so every re-sort refreshes its board number and label from the
 * Manager's copy. Dragging comes from outside through StartDrag, OnDrag and EndDrag, and EndDrag
 * passes the drop position on to Manager, which reorders the list.
 */
using UnityEngine;
using TMPro;

public class Cate : MonoBehaviour
{
    public Categorie myCategorie;
    public Michsky.UI.Heat.ButtonManager button;
    public TextMeshProUGUI BoardNumber;
    private Manager manager;
    public UnityEngine.UI.LayoutElement LayoutElement;
    public GameObject background;
    private Vector3 offset;
    public void Init(Categorie newCat)
    {
        this.myCategorie = newCat;
        this.button.buttonText = newCat.categorieName;
        this.button.UpdateUI();
        this.manager = Manager.instance;
        this.manager.UpdateCategories += this.UpdateCate;
    }

    private void OnDisable()
    {
        this.manager.UpdateCategories -= this.UpdateCate;
    }

    private void OnEnable()
    {

        // manager is only set by Init, so the first enable during Instantiate, which runs before
        // Init, skips this. Later re-enables pull fresh data and subscribe again.
        if (this.manager != null)
        {
            this.UpdateCate();
            this.manager.UpdateCategories += this.UpdateCate;
        }

    }
    public void UpdateCate()
    {
        // Looks the category up again by id, and First throws if that id is no longer in
        // Manager.Categories.
        this.myCategorie = this.manager.GetUpdatedCategory(this.myCategorie);
        this.BoardNumber.text = this.myCategorie.boardNumber.ToString();
        this.button.buttonText = myCategorie.categorieName;
        this.button.UpdateState();
        return;

    }
    public void EditMe()
    {
        Manager.instance.SwitchToEditQuesitons();
        QuestionSetter.instance.EditCategorie(myCategorie);
    }
    public void Die()
    {
        // Destroy also triggers OnDisable, which unsubscribes a second time; removing a handler
        // that is not present leaves the delegate unchanged.
        manager.UpdateCategories -= this.UpdateCate;
        Manager.instance.RemoveCategory(myCategorie);
        Destroy(this.gameObject);
    }

    public void StartDrag()
    {
        this.background.SetActive(true);
        // Ignoring the layout lets the entry follow the pointer, and offset keeps the grab point
        // under the cursor instead of snapping the pivot to it.
        LayoutElement.ignoreLayout = true;
        this.offset = new Vector3(
            transform.position.x - Input.mousePosition.x,
            transform.position.y - Input.mousePosition.y, 0);

    }

    public void EndDrag()
    {
        this.background.SetActive(false);
        this.LayoutElement.ignoreLayout = false;
        // The entry rejoins the layout first; SwitchGameobjects then moves its category in the
        // list and sorts again, so the entry settles into its new slot.
        Manager.instance.SortCategorys();
        Manager.instance.SwitchGameobjects(this);
    }

    public void OnDrag()
    {
        this.transform.position = Input.mousePosition + this.offset;
    }
}

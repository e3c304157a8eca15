/*
 * Runs the item shop dialog. It lists every item from PlayerData.ItemData as ShopItem cards,
 * splits them into four tabs by buff type and shows one tab at a time. Show plays the opening
 * animation; after 0.7 s it spawns the cards, sorted by buff amount, and marks the ones the
 * selected agent already owns. Close animates out and deactivates the object, and OnDisable then
 * clears the selection and destroys the cards. DialogBox reads SelectedData and SlotIndex, and
 * calls HideContent while its own dialog is over the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DialogShop : MonoBehaviour
{
    /// <summary>
    /// Prefab that is instantiated once per item when the cards are spawned.
    /// </summary>
    public ShopItem TItem;

    public ScrollRect ScrollRect;

    public Image HeaderLethality;
    public Image HeaderStealth;
    public Image HeaderBrain;
    public Image HeaderCharm;

    public RectTransform ContentLethality;
    public RectTransform ContentStealth;
    public RectTransform ContentBrain;
    public RectTransform ContentCharm;

    public DialogShopState State;
    public ItemData SelectedData;
    [HideInInspector]
    public Animator Animator;

    /// <summary>
    /// The selected agent's item slot that a purchase would fill. The value -1 means no slot, which
    /// DialogBox treats as having no current item.
    /// </summary>
    public int SlotIndex = -1;

    private List<ShopItem> _items = new List<ShopItem>();
    private Vector3 _defpos;
    private Vector3 _contentdefpos;

    private void Awake()
    {
        // Saved so that close can bring the panel back after parking it off-screen.
        _defpos = transform.position;
    }

    private void OnDisable()
    {
        // The selection is cleared and the cards are destroyed each time the dialog is
        // deactivated, so every Show rebuilds the list from current data.
        SelectedData = new ItemData();
        DespawnAgentItems();
    }

    public void SpawnAgentItems(AgentData agent)
    {
        var data = getSortedItemData();
        // Records the tabs' starting position; init moves all four tabs back to it.
        _contentdefpos = ContentBrain.transform.position;
        _items = new List<ShopItem>();

        foreach (var item in data)
        {
            var spawnitem = GameObject.Instantiate(TItem);
            // Each card goes under the tab that matches its buff type. A type without a case
            // leaves the card where Instantiate placed it.
            switch (item.BuffType)
            {
                case AgentStatType.Brain:
                    spawnitem.transform.SetParent(ContentBrain);
                    break;
                case AgentStatType.Charm:
                    spawnitem.transform.SetParent(ContentCharm);
                    break;
                case AgentStatType.Lethality:
                    spawnitem.transform.SetParent(ContentLethality);
                    break;
                case AgentStatType.Stealth:
                    spawnitem.transform.SetParent(ContentStealth);
                    break;
            }

            // Owned items are passed as equipped, so the card shows the equipped label instead of
            // a price and ignores clicks.
            if (isBeingEquiped(item))
            {
                spawnitem.SetItem(item, true);
            }
            else
            {
                spawnitem.SetItem(item, false);
            }
            _items.Add(spawnitem);

            // Reapplying the current state after each card keeps only the current tab active,
            // including the tab the new card was just placed under.
            SetState(State);
        }
    }

    private IEnumerator init()
    {
        // The state and tab positions are applied only at the end of the frame, after that frame's
        // other updates.
        yield return new WaitForEndOfFrame();

        SetState(State);

        ContentBrain.transform.position = _contentdefpos;
        ContentCharm.transform.position = _contentdefpos;
        ContentLethality.transform.position = _contentdefpos;
        ContentStealth.transform.position = _contentdefpos;
    }

    private List<ItemData> getSortedItemData()
    {
        List<ItemData> lsItems = new List<ItemData>();

        foreach (var item in PlayerData.ItemData)
        {
            // The items are collected into a new list, so the sorting below does not reorder
            // PlayerData.ItemData itself.
            lsItems.Add(item.Clone());
        }

        // Sorts by BuffAmount, smallest first. Each slot is compared with every later one, and the
        // two are swapped only when the later value is strictly smaller; for example, amounts 5,
        // 2, 8 become 2, 5, 8 after one swap.
        for (int i = 0; i < lsItems.Count - 1; i++)
        {
            for (int j = i + 1; j < lsItems.Count; j++)
            {
                if (lsItems[j].BuffAmount < lsItems[i].BuffAmount)
                {
                    var itemtemp = lsItems[i];
                    lsItems[i] = lsItems[j];
                    lsItems[j] = itemtemp;
                }
            }
        }

        return lsItems;
    }

    public void DespawnAgentItems()
    {
        // Each pass removes the first card and steps i back, so the loop runs until the list is
        // empty. An exception on a card is logged and the loop moves on.
        for (int i = 0; i < _items.Count; i++)
        {
            try
            {
                var temp = _items[0].gameObject;
                _items.RemoveAt(0);

                Destroy(temp);
                i--;
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.ToString());
            }
        }

        _items = new List<ShopItem>();
    }

    private bool isBeingEquiped(ItemData item)
    {
        bool isequiped = false;
        // Compares IDs against every item the selected agent holds, so an agent must be selected
        // when the cards are spawned.
        var agent = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();

        foreach (var agentitem in agent.Items)
        {
            if (item.ID == agentitem.ID)
            {
                isequiped = true;
                break;
            }
        }

        return isequiped;
    }

    public void Show()
    {
        if (Animator == null)
        {
            Animator = transform.GetComponent<Animator>();
        }

        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("show");
    }

    private IEnumerator show()
    {
        // Cards are spawned only after this wait, and Close stops this coroutine, so closing
        // within 0.7 s spawns nothing.
        Animator.Play("shop show");

        yield return new WaitForSeconds(0.70f);

        SpawnAgentItems(StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent());
    }

    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine("close");
    }

    private IEnumerator close()
    {
        Animator.Play("shop close");

        yield return new WaitForSeconds(0.17f);

        // The panel is parked off-screen while the Animator returns to its normal state. After 0.1
        // s it is restored to _defpos and deactivated, which triggers OnDisable.
        transform.position = new Vector3(1000f, 1000f);
        Animator.Play("normal");

        yield return new WaitForSeconds(0.1f);

        transform.position = _defpos;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the header and content of the chosen tab and points the scroll view at that
    /// content. A value without a case still enables the scrollbar but changes no tab.
    /// </summary>
    public void SetState(DialogShopState state)
    {
        State = state;

        switch (State)
        {
            case DialogShopState.Brain:
                HeaderBrain.enabled = true;
                HeaderCharm.enabled = false;
                HeaderLethality.enabled = false;
                HeaderStealth.enabled = false;

                ContentBrain.gameObject.SetActive(true);
                ContentCharm.gameObject.SetActive(false);
                ContentLethality.gameObject.SetActive(false);
                ContentStealth.gameObject.SetActive(false);

                ScrollRect.content = ContentBrain;
                break;
            case DialogShopState.Charm:
                HeaderBrain.enabled = false;
                HeaderCharm.enabled = true;
                HeaderLethality.enabled = false;
                HeaderStealth.enabled = false;

                ContentBrain.gameObject.SetActive(false);
                ContentCharm.gameObject.SetActive(true);
                ContentLethality.gameObject.SetActive(false);
                ContentStealth.gameObject.SetActive(false);

                ScrollRect.content = ContentCharm;
                break;
            case DialogShopState.Lethality:
                HeaderBrain.enabled = false;
                HeaderCharm.enabled = false;
                HeaderLethality.enabled = true;
                HeaderStealth.enabled = false;

                ContentBrain.gameObject.SetActive(false);
                ContentCharm.gameObject.SetActive(false);
                ContentLethality.gameObject.SetActive(true);
                ContentStealth.gameObject.SetActive(false);

                ScrollRect.content = ContentLethality;
                break;
            case DialogShopState.Stealth:
                HeaderBrain.enabled = false;
                HeaderCharm.enabled = false;
                HeaderLethality.enabled = false;
                HeaderStealth.enabled = true;

                ContentBrain.gameObject.SetActive(false);
                ContentCharm.gameObject.SetActive(false);
                ContentLethality.gameObject.SetActive(false);
                ContentStealth.gameObject.SetActive(true);

                ScrollRect.content = ContentStealth;
                break;
        }
        setScrollBar(true);
    }

    public void HideContent()
    {
        ContentBrain.gameObject.SetActive(false);
        ContentCharm.gameObject.SetActive(false);
        ContentLethality.gameObject.SetActive(false);
        ContentStealth.gameObject.SetActive(false);

        setScrollBar(false);
    }

    /// <summary>
    /// The scroll handle image is found as the first child of the vertical scrollbar's first child,
    /// so that hierarchy must stay as it is.
    /// </summary>
    private void setScrollBar(bool enable)
    {
        ScrollRect.enabled = enable;
        ScrollRect.verticalScrollbar.transform.GetChild(0).GetChild(0).GetComponent<Image>().enabled = enable;
    }
}

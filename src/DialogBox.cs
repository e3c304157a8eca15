/*
 * Configures and animates one shared dialog panel for the main menu. A caller first calls SetType,
 * which does three things: it writes the title and message from the current shop selection or the
 * selected agent, activates exactly one of the six button groups, and places the panel. Show then
 * activates the object and plays the opening animation. Close plays the closing animation and then
 * deactivates the object. Show and Close both stop any running coroutine first, so a close that is
 * still in progress cannot hide a dialog that has just been reopened.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogBox : MonoBehaviour
{
    public Text Title;
    public Text Message;
    public DialogBoxType Type;

    /// <summary>
    /// Button groups for the possible answers. Each SetType case leaves exactly one of them active;
    /// for example, ContentOK is used for every message that only needs to be acknowledged.
    /// </summary>
    public Transform ContentOK;
    public Transform ContentConfirmBuy;
    public Transform ContentHireConf;
    public Transform ContentFireConf;
    public Transform ContentPromote;
    public Transform ContentExitConf;

    private Animator _animator;
    /// <summary>
    /// Stays at Vector3.zero. Most dialog types sit at this local position, and close moves the
    /// panel back to it.
    /// </summary>
    private Vector3 _defposition = Vector3.zero;

    /// <summary>
    /// Set the dialog box type to display the correct dialog box
    /// </summary>
    /// <param name="dialogType">DialogType</param>
    public void SetType(DialogBoxType dialogType)
    {
        Type = dialogType;

        // Each case reads the selection when it is called, so the shop's SelectedData or the
        // selected agent must already be set before SetType runs. A value without a case only
        // updates Type.
        switch (Type)
        {
            case DialogBoxType.BuyConfirmation:
                // The shop's tab contents and scrollbar are hidden while a shop dialog covers
                // them. The three insufficient-funds cases do the same.
                StatePlayer.MainMenuManager.CanvasDialog.DialogShop.HideContent();

                Title.text = "BUY ITEM";
                // This is empty when the shop slot being filled holds no item, and that chooses
                // the plain buy message below instead of the replace message.
                var itemold = getCurrentItemName();
                var itemnew = PlayerData.ColorPreset.SurroundWithColor(StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SelectedData.Name, StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SelectedData.BuffType);
                // The price gets a dollar sign before it is coloured; for example, a Price of 250
                // becomes the coloured text "$250".
                var itemprice = PlayerData.ColorPreset.SurroundWithMoneyColor("$" + StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SelectedData.Price);

                print("|" + itemold + "|");

                if (itemold != null && itemold != string.Empty)
                {
                    Message.text = "Are you sure want to replace " + itemold + " with " + itemnew + " for " + itemprice + " ?" + "\n\n" + "[current item will be destroyed]";
                }
                else
                {
                    Message.text = "Are you sure want to buy " + itemnew + " for " + itemprice + " ?";
                }

                ContentConfirmBuy.gameObject.SetActive(true);
                ContentOK.gameObject.SetActive(false);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                // Shop dialogs sit 65 units below the centre, while most other types use
                // _defposition.
                transform.localPosition = new Vector3(0f, -65f, 0f);
                break;
            case DialogBoxType.InsufficientShop:
                StatePlayer.MainMenuManager.CanvasDialog.DialogShop.HideContent();

                Title.text = "INSUFFICIENT FUND";
                Message.text = "You don't have enough money";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(true);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = new Vector3(0f, -65f, 0f);
                break;
            case DialogBoxType.InsufficientAgent:
                StatePlayer.MainMenuManager.CanvasDialog.DialogShop.HideContent();

                Title.text = "INSUFFICIENT FUND";
                Message.text = "You don't have enough money";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(true);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                // This case shares its text and buttons with InsufficientShop but uses the default
                // position instead of the lowered one.
                transform.localPosition = _defposition;
                break;

            case DialogBoxType.InsufficientVacation:
                StatePlayer.MainMenuManager.CanvasDialog.DialogShop.HideContent();

                Title.text = "INSUFFICIENT FUND";
                Message.text = "You don't have enough money";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(true);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = _defposition;
                break;

            case DialogBoxType.HireConfirmation:
                Title.text = "HIRE AGENT";

                // The hire price shown is the selected agent's Salary, coloured as money.
                var agentprice = PlayerData.ColorPreset.SurroundWithMoneyColor("$" + StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent().Salary);

                Message.text = "Are you sure want to hire " + StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent().GetCompleteName() + " for " + agentprice + " ?";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(false);
                ContentHireConf.gameObject.SetActive(true);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = _defposition;
                break;
            case DialogBoxType.FireConfirmation:
                Title.text = "FIRE AGENT";

                Message.text = "Are you sure want to fire " + StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent().GetCompleteName() + " ?";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(false);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(true);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = _defposition;
                break;
            case DialogBoxType.NoApplicants:
                Title.text = "NO APPLICANT";
                Message.text = "There is no applicant at the moment. Maybe next week!";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(true);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                // Placed 35 units below the centre, between the shop dialogs and the default
                // position.
                transform.localPosition = new Vector3(0f, -35f, 0f);
                break;
            case DialogBoxType.NoSelectedAgent:
                Title.text = "NO SELECTED AGENT";
                Message.text = "There is no agent selected";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(true);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = _defposition;
                break;

            case DialogBoxType.PromoteConfirmation:
                Title.text = "AGENT PROMOTION";

                var agentpromote = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();
                // The promotion cost grows with the agent's current level; for example, Level 3
                // with an AgentLevelUpPrice of 100 shows "$300".
                var promoteprice = PlayerData.ColorPreset.SurroundWithMoneyColor("$" + (agentpromote.Level * PlayerData.Settings.AgentLevelUpPrice));

                Message.text = "Are you sure want to promote " + agentpromote.GetCompleteName() + " for " + promoteprice + " ?";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(false);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(true);
                ContentExitConf.gameObject.SetActive(false);
                transform.localPosition = _defposition;
                break;

            case DialogBoxType.ExitGame:
                Title.text = "EXIT";
                Message.text = "Are you sure want to exit?";

                ContentConfirmBuy.gameObject.SetActive(false);
                ContentOK.gameObject.SetActive(false);
                ContentHireConf.gameObject.SetActive(false);
                ContentFireConf.gameObject.SetActive(false);
                ContentPromote.gameObject.SetActive(false);
                ContentExitConf.gameObject.SetActive(true);
                transform.localPosition = _defposition;
                break;
        }
    }

    /// <summary>
    /// Show the active dialog box
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        // Stopping a running close first keeps it from deactivating the panel after this show.
        StopAllCoroutines();
        StartCoroutine("show");
    }

    private System.Collections.IEnumerator show()
    {
        // The Animator is fetched the first time the dialog is shown. close also uses _animator,
        // so it relies on show having run at least once.
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        _animator.Play("dialog show");

        yield return new WaitForSeconds(0.75f);
    }

    /// <summary>
    /// Close the active dialog box
    /// </summary>
    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine("close");
    }

    private System.Collections.IEnumerator close()
    {
        // Closing runs in three steps. First the close animation plays. After 0.25 s the panel is
        // moved far off-screen and the Animator is reset to its normal state while out of view.
        // After another 0.1 s the panel is moved back and deactivated, so the next Show starts
        // from the normal pose.
        _animator.Play("dialog close");

        yield return new WaitForSeconds(0.25f);

        transform.localPosition = new Vector3(3000f, 3000f);
        _animator.Play("normal");

        yield return new WaitForSeconds(0.1f);

        transform.position = _defposition;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the coloured name of the selected agent's item in the shop's SlotIndex slot. It
    /// returns an empty string when the index is out of range (for example the default -1) or when
    /// that slot's name is null or empty.
    /// </summary>
    private string getCurrentItemName()
    {
        string itemname = string.Empty;
        var agent = StatePlayer.MainMenuManager.AgentDetails.GetSelectedAgent();
        var index = StatePlayer.MainMenuManager.CanvasDialog.DialogShop.SlotIndex;

        if (index >= 0 && index < agent.Items.Count)
        {
            if (agent.Items[index].Name != null && agent.Items[index].Name != string.Empty)
            {
                itemname = PlayerData.ColorPreset.SurroundWithColor(agent.Items[index].Name, agent.Items[index].BuffType);
            }
        }

        return itemname;
    }
}

/*
 * Window that lists one VacationItem card for each unlocked entry in PlayerData.VacationData.
 * Cards are built each time the object is enabled and destroyed each time it is disabled, so every
 * opening follows the current data. The first card is selected at once, which also sets
 * SelectedData. Show activates the window and restarts its open animation from the start; Close
 * plays the close animation and deactivates after 0.17 s, which in turn removes the cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VacationListMenu : MonoBehaviour
{
    //Object Binding
    public VacationItem TItem;

    public VacationData SelectedData;
    public List<VacationItem> Items;

    private Animator _animator;

    #region Monobehavior Methods
    void Awake()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
    }

    void OnEnable()
    {
        SpawnItems();
    }

    void OnDisable()
    {
        DespawnItems();
    }
    #endregion

    #region Main Methods
    public void Show()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        gameObject.SetActive(true);
        _animator.Play("window normal", 0, 0);
    }

    public void Close()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        StartCoroutine("close");
    }

    IEnumerator close()
    {
        _animator.Play("window close");
        yield return new WaitForSeconds(0.17f);
        gameObject.SetActive(false);
    }

    public void SpawnItems()
    {
        Items = new List<VacationItem>();

        // Cards are parented under the first child, which must exist.
        Transform parent = this.transform.GetChild(0);
        foreach (VacationData d in PlayerData.VacationData)
        {
            if (d.Status == VacationItemStatus.Unlocked)
            {
                VacationItem titem = Instantiate(TItem);
                titem.transform.SetParent(parent);
                titem.transform.localPosition = Vector3.zero;
                titem.SetItems(d);
                Items.Add(titem);
            }
        }

        // With no unlocked vacations, nothing is selected and SelectedData keeps its previous
        // value.
        if (Items.Count > 0)
        {
            Items[0].Select();
        }
    }

    public void DespawnItems()
    {
        // Each pass removes the front item and steps i back, emptying the list from the front; an
        // exception is logged, and the fresh list assigned afterwards drops anything left over.
        for (int i = 0; i < Items.Count; i++)
        {
            try
            {
                GameObject g = Items[0].gameObject;
                Items.RemoveAt(0);
                Destroy(g);
                i--;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        Items = new List<VacationItem>();
    }
    #endregion
}

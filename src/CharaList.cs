/*
 * Editor-filled asset holding the list of character behaviour references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaList : ScriptableObject
{
    public List<CharaBehaviour> Characters;
}

/*
 * Asset of string pools for first names by gender, last names, places and code names.
 */
using UnityEngine;
using System.Collections.Generic;

public class NameList : ScriptableObject
{
    public List<string> MaleFirstNames;
    public List<string> FemaleFirstNames;
    public List<string> LastNames;
    public List<string> Countries;
    public List<string> Cities;
    public List<string> CodeNames;
}

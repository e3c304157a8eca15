/*
 * Serializable record of one tutorial's status and ID, where ID defaults to -1.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class TutorialData {
    public TutorialDataStatus Status;

    public int ID = -1;
}

/*
 * Asset holding prefab transforms for each agent appearance part, split into separate male and
 * female lists per part.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgentCustomization : ScriptableObject 
{
    public List<Transform> MaleHair;
    public List<Transform> MaleHat;
    public List<Transform> MaleEyes;
    public List<Transform> MaleEyesRare;
    public List<Transform> MaleBeard;
    public List<Transform> MaleBrow;
    public List<Transform> MaleDetails;

    /// <summary>
    /// Female parts mirror the male set, with lips in place of a beard.
    /// </summary>
    public List<Transform> FemaleHair;
    public List<Transform> FemaleHat;
    public List<Transform> FemaleEyes;
    public List<Transform> FemaleEyesRare;
    public List<Transform> FemaleLips;
    public List<Transform> FemaleBrow;
    public List<Transform> FemaleDetails;
}

/*
 * Inspector-serializable pair of a container object and its count text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FoodContainer
{
    public GameObject container;
    public Text count;
}

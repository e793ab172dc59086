/*
 * Declares an empty MonoBehaviour with no fields and no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Animm : MonoBehaviour
{
}

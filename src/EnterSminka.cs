using UnityEngine;

public class EnterSminka : MonoBehaviour {

    public Color whiteC, greenC, purpleC, yellowC, blueC;
    public Material Oko;

    private float a, r, g, b;

    private Color currentC;

    // Use this for initialization
    void Start()
    {

        // Keys are prefixed with the material name so each material keeps its own saved colour;
        // unset keys read as 0, which is transparent black.
        a = PlayerPrefs.GetFloat(Oko.name + "sminkaalpha");
        r = PlayerPrefs.GetFloat(Oko.name + "sminkar");
        g = PlayerPrefs.GetFloat(Oko.name + "sminkag");
        b = PlayerPrefs.GetFloat(Oko.name + "sminkab");

        Color color = new Color(r, g, b, a);
        Oko.color = color;
        currentC = color;
    }

    public void OnTriggerEnter(Collider other)
    {


        // The colour on entering is the lerp origin of the first blend of this contact.
        currentC = Oko.color;

    }
    public void OnTriggerStay(Collider other)
    {


        if (other.name == "belo")
        {
            // Each step blends on from the last one, so the colour keeps moving toward the target.
            Oko.color = Color.Lerp(currentC, whiteC, 15f * Time.deltaTime);
        }
        else if (other.name == "zeleno")
        {
            Oko.color = Color.Lerp(currentC, greenC, 15f * Time.deltaTime);
        }
        else if (other.name == "purple")
        {
            Oko.color = Color.Lerp(currentC, purpleC, 15f * Time.deltaTime);
        }
        else if (other.name == "yellow")
        {
            Oko.color = Color.Lerp(currentC, yellowC, 15f * Time.deltaTime);
        }
        else if (other.name == "blue")
        {
            Oko.color = Color.Lerp(currentC, blueC, 15f * Time.deltaTime);
        }
        else if (other.name == "gumica")
        {
            Oko.color = Color.Lerp(currentC, Color.clear, 15f * Time.deltaTime);
        }
        currentC = Oko.color;
    }
    /// <summary>
    /// Saves the colour shown now, the last stroke included.
    /// </summary>
    public void OnDisable()
    {
        currentC = Oko.color;

        PlayerPrefs.SetFloat(Oko.name + "sminkaalpha", currentC.a);
        PlayerPrefs.SetFloat(Oko.name + "sminkar", currentC.r);
        PlayerPrefs.SetFloat(Oko.name + "sminkag", currentC.g);
        PlayerPrefs.SetFloat(Oko.name + "sminkab", currentC.b);
        PlayerPrefs.Save();
    }
}

using UnityEngine;

//Jednostavna "klasa" u kojoj se definišu ispitivanja sudara trigera sa nekim drugim objektom 
//kao i promena boje i vremena trajanja
public class EnterSminkausta : MonoBehaviour {
	/// <summary>
	/// Same behaviour as the eye script, used for another material; the saved keys depend only on
	/// the material name.
	/// </summary>
	public Color whiteC;
	public Color greenC;
	public Color purpleC;
	public Color yellowC;
	public Color blueC;
	public Material Oko;
	private float a;
	private float r;
	private float g;
	private float b; 
	private Color currentC;


	void Start(){
		
		// Missing keys give 0 for all four channels, a transparent colour.
		a = PlayerPrefs.GetFloat(Oko.name + "sminkaalpha");
		r = PlayerPrefs.GetFloat(Oko.name + "sminkar");
		g = PlayerPrefs.GetFloat(Oko.name + "sminkag");
		b = PlayerPrefs.GetFloat(Oko.name + "sminkab");
		Color k = new Color (r, g, b, a);
		Oko.color = k;
		currentC = k;
	}

	//Metoda koja ima definisan prolazak kroz neki trigger
	public void OnTriggerEnter(Collider other) {
		// The first blend of this contact starts from this colour.
		currentC = Oko.color;
	}

	public void OnTriggerStay(Collider other) {
		
		if (other.name == "belo") {
			// Lerp on from the last step's colour with t = 15 * deltaTime; t is clamped to 1, so
			// slow frames jump straight to the target.
			Oko.color = Color.Lerp (currentC, whiteC, (15) * Time.deltaTime);
		} else 	if (other.name == "zeleno") {
			Oko.color = Color.Lerp(currentC, greenC, (15) * Time.deltaTime);
		}else 	if (other.name == "purple") {
			Oko.color = Color.Lerp(currentC, purpleC, (15) * Time.deltaTime);
		}else 	if (other.name == "yellow") {
			Oko.color = Color.Lerp(currentC, yellowC, (15) * Time.deltaTime);
		}else 	if (other.name == "blue") {
			Oko.color = Color.Lerp(currentC, blueC, (15) * Time.deltaTime);
		}else 	if (other.name == "gumica") {
			// "gumica" blends toward Color.clear, which also drives alpha to 0.
			Oko.color = Color.Lerp(currentC, Color.clear, (15) * Time.deltaTime);
		}
		currentC = Oko.color;
	}


	//Funkcionalnost u smislu updejtovanja /setovanja varijabli sa nekom od definisanih fja
	//u ovom primeru PlayerPrefs.SetFloat
	public void OnDisable(){
		// Writes the colour shown now, the last stroke included.
		currentC = Oko.color;
		PlayerPrefs.SetFloat(Oko.name + "sminkaalpha", this.currentC.a);
		PlayerPrefs.SetFloat(Oko.name + "sminkar", this.currentC.r);
		PlayerPrefs.SetFloat(Oko.name + "sminkag", this.currentC.g);
		PlayerPrefs.SetFloat(Oko.name + "sminkab", this.currentC.b);
		PlayerPrefs.Save ();
	}
}

using UnityEngine;

/// <summary>
/// Applies a colour to the shared material Oko and keeps it across sessions under keys prefixed
/// with the material name, so two scripts on one material share the saved colour.
/// </summary>
public class EnterSminkaobraz : MonoBehaviour {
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
		
		// With no saved keys every channel reads 0, so the first start shows a fully transparent
		// black.
		a = PlayerPrefs.GetFloat(Oko.name + "sminkaalpha");
		r = PlayerPrefs.GetFloat(Oko.name + "sminkar");
		g = PlayerPrefs.GetFloat(Oko.name + "sminkag");
		b = PlayerPrefs.GetFloat(Oko.name + "sminkab");
		Color k = new Color (r, g, b, a);
		Oko.color = k;
		currentC = k;
	}

	public void OnTriggerEnter(Collider other) {
		// Snapshot taken on entry is the start point of the first Lerp while the brush stays
		// inside.
		currentC = Oko.color;
	}


	public void OnTriggerStay(Collider other) {
		
		if (other.name == "belo") {
			// The blend accumulates: each step lerps on from the last one, about 0.25 of the rest
			// of the way at 60 fps, so the colour reaches the target.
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
			Oko.color = Color.Lerp(currentC, Color.clear, (15) * Time.deltaTime);
		}
		currentC = Oko.color;
	}


	/// <summary>
	/// Saves the colour shown now, the last stroke included.
	/// </summary>
	public void OnDisable(){
		currentC = Oko.color;
		PlayerPrefs.SetFloat(Oko.name + "sminkaalpha", this.currentC.a);
		PlayerPrefs.SetFloat(Oko.name + "sminkar", this.currentC.r);
		PlayerPrefs.SetFloat(Oko.name + "sminkag", this.currentC.g);
		PlayerPrefs.SetFloat(Oko.name + "sminkab", this.currentC.b);
		PlayerPrefs.Save ();
	}
}

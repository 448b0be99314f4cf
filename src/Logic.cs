using UnityEngine;

/// <summary>
/// Cycles the scene skybox through the skies array and shows the current material's name.
/// </summary>
public class Logic : MonoBehaviour
{
	
	// 天空盒的数目
	public Material[] skies; 
	public int currentMaterial;
	public GUIText skyNameGuiText;
	
	// 在 start 中对数值进行初始化
	void Start ()
	{
		currentMaterial = 0;
		// Requires at least one entry in skies; an empty array throws here.
		RenderSettings.skybox = skies [currentMaterial];
		skyNameGuiText.text = skies [currentMaterial].name;
		
		Screen.showCursor = false;
		// Hides and locks the cursor so the mouse click can toggle skyboxes; escape releases it.
		Screen.lockCursor = true;
	}
	
	// 每一帧都要检查玩家是否有指令去改变皮肤
	void Update ()
	{
		
		// In this example we have
		// defined both ctrl and
		// left mouse button for skybox
		// toggling. Unity calls
		// defining skybox "material".
		if (Input.GetButtonDown ("Fire1")) {
			ToggleMaterial ();
		}
		if (Input.GetButtonDown ("Jump")) {
			ToggleMaterial ();
		}
		
		if (Input.GetKeyDown ("escape")) {
			Screen.lockCursor = false;
			Screen.showCursor = true;
		}
	}


	
	//改变材质的脚本
	void ToggleMaterial ()
	{
		currentMaterial++;
		// Wraps back to the first skybox, e.g. with 3 skies the index runs 0,1,2,0.
		if (currentMaterial == skies.Length) {
			currentMaterial = 0;
		}
		RenderSettings.skybox = skies [currentMaterial];
		skyNameGuiText.text = skies [currentMaterial].name;
		
	}
}

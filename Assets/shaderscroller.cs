/*
 * Scrolls a value in [0, 1) into this renderer's _TimeMod material property each frame, slowing
 * the rate for four named screen materials.
 */
using UnityEngine;

public class ShaderScroller : MonoBehaviour
{
	private Material CachedMaterial;
	private float incrementValue;
	private float deltaMod = 0.1f;

	void Start()
	{
		CachedMaterial = gameObject.renderer.material;

		if (CachedMaterial.name == "CMDAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}

		if (CachedMaterial.name == "LABAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}

		if (CachedMaterial.name == "PROAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}

		if (CachedMaterial.name == "TESTAtlas_Screens (Instance)")
		{
			deltaMod = 0.005f;
		}
	}

	void Update()
	{
		if (CachedMaterial != null && CachedMaterial.HasProperty("_TimeMod"))
		{
			incrementValue += Time.deltaTime * deltaMod;
			// At the default 0.1 per second one cycle takes ten seconds; at 0.005 it takes 200.
			incrementValue %= 1f;
			CachedMaterial.SetFloat("_TimeMod", incrementValue);
		}
	}
}

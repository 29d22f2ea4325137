/*
 * Declares inspector settings for an underwater shader, colour fade and blend colour;
 * ExecuteInEditMode also runs it in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UnderwaterEffect : MonoBehaviour
{
	public Shader m_UnderwaterShader;
	private Material m_UnderwaterMaterial;

	public float m_UnderwaterColorFade = 0.125f;
	public Color m_BlendColor = new Color(0.086f, 0.216f, 0.714f);

	// Use this for initialization
	void Start()
	{

	}

}

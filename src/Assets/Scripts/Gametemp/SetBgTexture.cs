/*
 * Puts the texture at the given index of textures onto the material of every listed renderer.
 */
using UnityEngine;

public class SetBgTexture : MonoBehaviour {
	public Texture2D[] textures;//需要显示的图片列表
	public Transform[] trans;
	public void SetTexture(int index)
	{
		foreach (Transform tr in trans)
		{
			tr.renderer.material.mainTexture = textures[index];
		}
	}
}

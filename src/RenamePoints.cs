/*
 * Works in edit mode too: setting executar renames each PathPoint here or below to this object's
 * name plus "-w-" and its index, then clears the flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenamePoints : MonoBehaviour
{
	public bool executar;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.executar)
		{
			this.executar = false;
			PathPoint[] componentsInChildren = base.gameObject.GetComponentsInChildren<PathPoint>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].name = base.gameObject.name + "-w-" + i;
			}
		}
	}
}

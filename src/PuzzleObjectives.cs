/*
 * Builds the objectives panel. AddObjective creates an objective under the objectives holder,
 * configures it by message and stacks each new one a further step along z. ClearObjectives
 * destroys the objectives and resets that stack. SetupWidths then sizes the bordered background to
 * the widest title-plus-checkboxes row and the row count, and it aligns every checkbox row and the
 * header to that width.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class PuzzleObjectives : MonoBehaviour {
	
	public GameObject objectivePrefab;

	public GameObject objectives;

	public BorderedQuad bkgQuad;
	
	public TextMesh headerText;
	
	protected float _spacing;
	
	protected float _currentObjectiveZ;
	
	public PuzzleObjectives ()
	{
		// Each added objective is placed one unit further in negative z.
		_spacing = -1;
	}
	
	public virtual void AddObjective(ObjectiveData data) {
		var objName = data.type.ToString();
		if (!transform.Find(objName)) {
			var go = (GameObject) UnityEngine.Object.Instantiate(objectivePrefab, objectives.transform.position, objectives.transform.rotation);
			go.transform.parent = objectives.transform;
			{
				Vector3 localPosition = go.transform.localPosition;
				localPosition.z = _currentObjectiveZ;
				go.transform.localPosition = localPosition;
			}
			go.SendMessage("SetType", data.type);
			go.SendMessage("SetTarget", data.target);
			// A named objective, the colour clear, shows text without numbers; every other
			// objective formats in its target and gets per-target boxes.
			if (!String.IsNullOrEmpty(data.name)) {
				go.SendMessage("SetColorName", data.name);
				go.SendMessage("UpdateText", false);}
			else {
				go.SendMessage("UpdateText", true);}
			_currentObjectiveZ += _spacing;
		}
	}
	
	public virtual void ClearObjectives() {
		foreach (Transform child in objectives.transform) {
			// Destroy takes effect after the current update, so the children stay in the holder
			// until then.
			UnityEngine.Object.Destroy(child.gameObject);
		}
		_currentObjectiveZ = 0;
	}
	
	public virtual void SetupWidths() {
		// The width starts at the header width plus 2, so the header always fits.
		var minWidth = headerText.renderer.bounds.size.x+2;
		var minHeight = 1.5f;
		foreach (Transform child in objectives.transform) {
			var po = (PuzzleObjective)child.gameObject.GetComponent(typeof(PuzzleObjective));
			var width = po.title.renderer.bounds.size.x + po.checkBoxWidth + 1;
			minWidth = Mathf.Max(width, minWidth);
			// The height is 1.5 plus 1.2 per row, with a minimum of 3.1. For example, one row
			// gives 2.7, which is raised to 3.1, and three rows give 5.1.
			minHeight += 1.2f;
		}
		minHeight = Mathf.Max(minHeight, 3.1f);
		foreach (Transform child in objectives.transform) {
			var po = (PuzzleObjective)child.gameObject.GetComponent(typeof(PuzzleObjective));
			// Each checkbox container goes one unit inside the panel width, and its boxes extend
			// leftward from there.
			var boxpos = minWidth - 1;
			{
				Vector3 localPosition = po.checkBoxContainer.transform.localPosition;
				localPosition.x = boxpos;
				po.checkBoxContainer.transform.localPosition = localPosition;
			}
		}
		{
			Vector2 size = bkgQuad.size;
			size.x = minWidth;
			bkgQuad.size = size;
		}
		{
			Vector2 size = bkgQuad.size;
			size.y = minHeight;
			bkgQuad.size = size;
		}
		{
			Vector2 offset = bkgQuad.offset;
			offset.x = bkgQuad.size.x / 2;
			bkgQuad.offset = offset;
		}
		{
			Vector2 offset = bkgQuad.offset;
			offset.y = -bkgQuad.size.y / 2;
			bkgQuad.offset = offset;}
		{
			Vector3 localPosition = headerText.transform.localPosition;
			// The header is centred on the panel width, shifted 0.64 to the right.
			localPosition.x = minWidth / 2 + .64f;
			headerText.transform.localPosition = localPosition;
		}
	}
}

/*
 * Shows one objective row: a localized title and a row of checkboxes that get ticked as the
 * objective is met. Awake creates the checkbox container and fills the title-key table, so SetType
 * and UpdateText depend on it having run. SetType and SetTarget, plus SetColorName for colour
 * clears, must come before UpdateText, which formats the title and adds the boxes. ClearObjective
 * ticks boxes only when incoming data has this objective's type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PuzzleObjective : MonoBehaviour {

	public PuzzleObjectiveType type;
	
	public GameObject checkboxPrefab;
	
	public string colorName;
	
	public int target;
		
	protected Dictionary<PuzzleObjectiveType, string> _textRubric;
	
	protected string _title;

	public TextMesh title;

	public GameObject checkBoxContainer;
	
	protected List<PuzzleCheckbox> _checkBoxes;
		
	protected int _spacing;
	
	public PuzzleObjective ()
	{
		_textRubric = new Dictionary<PuzzleObjectiveType, string>();
		_checkBoxes = new List<PuzzleCheckbox>();
		_spacing = 1;
	}
	
	public virtual void Awake() {
		checkBoxContainer = new GameObject("Checkbox Container");
		
		checkBoxContainer.transform.position = transform.position;
		checkBoxContainer.transform.parent = transform;
		{
			Vector3 localPosition = checkBoxContainer.transform.localPosition;
			// The container sits at -0.4 on z relative to the objective.
			localPosition.z = -0.4f;
			checkBoxContainer.transform.localPosition = localPosition;
		}
		title = (TextMesh)transform.Find("Text").gameObject.GetComponent(typeof(TextMesh));
		_textRubric [PuzzleObjectiveType.BLOOMS] = "create_blooms";
		_textRubric [PuzzleObjectiveType.CLUSTER] = "create_cluster";
		_textRubric [PuzzleObjectiveType.CASCADE] = "chain_reaction";
		_textRubric [PuzzleObjectiveType.BOARD_CLEAR] = "clear_board";
		// The {0} placeholder receives the lower-cased colour name in UpdateText.
		_textRubric [PuzzleObjectiveType.COLOR_CLEAR] = "clear_{0}";
	}

	public virtual void SetType(PuzzleObjectiveType type) {
		this.type = type;
		// A type missing from the table throws KeyNotFoundException here.
		_title = _textRubric[type];
	}
	
	public virtual void SetTarget(int target) {
		this.target = target;
	}

	public virtual void SetColorName(string name) {
		colorName = name;
	}
	
	public virtual void AddCheckbox() {
		GameObject checkbox = (GameObject) UnityEngine.Object.Instantiate(checkboxPrefab, checkBoxContainer.transform.position, checkBoxContainer.transform.rotation);
		checkbox.transform.parent = checkBoxContainer.transform;
		{
			Vector3 localPosition = checkbox.transform.localPosition;
			// Each new box sits one spacing further left; for example, the third box (with two
			// already present) goes to x -2.
			localPosition.x = -_checkBoxes.Count*_spacing;
			checkbox.transform.localPosition = localPosition;
		}
		// New boxes are inserted at the front, so index 0 is always the leftmost, newest box, and
		// ClearObjective ticks from the left.
		_checkBoxes.Insert(0, (PuzzleCheckbox)(checkbox.GetComponent(typeof(PuzzleCheckbox))));
	}
	
	public virtual void ClearObjective(ObjectiveData data) {
		if (type != data.type) {return;}
		// This ticks as many boxes as the data target asks for, capped at the number of boxes that
		// exist.
		var count = Mathf.Min(data.target, _checkBoxes.Count);
		if (type == PuzzleObjectiveType.COLOR_CLEAR) {
			// A colour clear ticks a single box only when its target matches this objective's
			// target; any other target is ignored.
			if (target == data.target) {count = 1;}
			else {return;}
		}
		var i = 0;
		while (i < count) {
			var box = _checkBoxes[i];
			// Boxes already ticked are skipped so their fade does not replay.
			if (!box.isChecked) {
				StartCoroutine(box.Check());
			}
			i++;
		}
	}
	
	public virtual float checkBoxWidth {
		get {
			// This is the row width at one unit per box; the panel uses it when sizing.
			return _checkBoxes.Count * _spacing;}
	}
	
	public virtual void UpdateText(bool useNumber) {
		var count =  target;
		if (type == PuzzleObjectiveType.CLUSTER || type == PuzzleObjectiveType.COLOR_CLEAR) {
			// Cluster and colour-clear objectives get no per-target boxes, but the fallback below
			// still gives them one.
			count = 0;}
		if (type == PuzzleObjectiveType.COLOR_CLEAR) {
			_title = string.Format(_textRubric[type], colorName.ToLower());}
		// The colour is substituted before localization, so the resulting key, such as
		// clear_<colour>, is what gets localized.
		_title = Localization.Do(_title);
		if (useNumber) {
			// The localized text may hold {0} for the target and a [singular|plural] group. For
			// example, "Make {0} [bloom|blooms]" with target 3 becomes "Make 3 blooms".
			_title = string.Format(_title, target);
			_title = _pluralize(_title, target);
			for (int i=0; i < count; i++){
				AddCheckbox();}
		}
		// This guarantees at least one box, for example when useNumber is false or the target is
		// zero.
		if (_checkBoxes.Count == 0) {
			AddCheckbox();}
		title.text = _title.ToUpper();
	}
	
	private string _pluralize(string phrase, int number) {
		// A number of 0 leaves the bracketed group in place. A number of 1 picks the first option,
		// and any higher number picks the second.
		if (number > 0 && phrase.IndexOf("[") >= 0) {
			var plurals = phrase.Substring(phrase.IndexOf("[")+1, phrase.IndexOf("]")-phrase.IndexOf("[")-1);
			var options = plurals.Split("|"[0]);
			string word = null;
			if (number == 1) {
				word = options[0];}
			else {
				word = options[1];}
			var group = phrase.Substring(phrase.IndexOf("["), phrase.IndexOf("]")-phrase.IndexOf("[")+1);
			return phrase.Replace(group, word);}
		else return phrase;
	}
}

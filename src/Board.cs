using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The hex board: cells, perimeter, gems and the board-channel actions. Rules:
// - a push from perimeter hex P along an inward direction puts the new gem at P and shoves the
//   run of gems in front of it one hex on; a front gem with no cell ahead (edge or hole) is
//   pushed off the board and crushed (removed, no clear);
// - a seed is a gem whose six neighbours are gems; the seven share one colour, colourless
//   powerups (-1) matching any colour; a bloom clears the seed and its petals, touching seeds
//   bloom as one group;
// - a return is a cleared gem that is not a powerup (returns make the drops after a clearing move).
[System.Serializable]
public class Board : MonoBehaviour {
	public GameObject gemPrefab;
	public GameObject powerupPrefab;
	public GameObject cellPrefab;
	public GameObject[] decoPrefabs;
	public GameObject flashPrefab;

	// Set by the cursor before Game.DoPush; a push uses it when it leads into the board.
	public HexDirection pushDirection;

	public int thisMoveClears;
	public int thisMoveReturns;
	public int thisMovePushes;

	private int _radius;
	private Hex[] _cells = new Hex[0];
	private HashSet<Hex> _cellSet = new HashSet<Hex>();
	private Hex[] _perimeter = new Hex[0];
	private Dictionary<Hex, Gem> _gems = new Dictionary<Hex, Gem>();
	private Dictionary<Hex, GameObject> _decos = new Dictionary<Hex, GameObject>();
	private List<BoardCell> _cellObjects = new List<BoardCell>();
	private List<GameObject> _fx = new List<GameObject>();
	private Dictionary<GemType, Effect> _effectTypes = new Dictionary<GemType, Effect>();
	// Gems inside an effect area whose removal is queued; they take part in no new bloom.
	private HashSet<Gem> _pending = new HashSet<Gem>();
	// The gems the last push moved, kept until the push pass is processed (perfect bloom).
	private List<Gem> _moved;
	private bool _moving;
	private int _gemIds;
	private BoardState _state = new BoardState();
	private BoardShine _boardShine;
	private float _shineInterval = 3f;

	public virtual void Awake() {
		_boardShine = (BoardShine)GetComponent(typeof(BoardShine));
		_boardShine.board = this;
	}

	public virtual void Start() {
		Managers.Actions.Listen("board", this);
		StartCoroutine(_IntermittentShine());
	}

	public virtual void OnDestroy() {
		Managers.Actions.StopListen("board", this);
	}

	private IEnumerator _IntermittentShine() {
		while (true) {
			yield return new WaitForSeconds(_shineInterval);
			if (!_moving && _gems.Count > 0) _boardShine.IntermittentShine();
		}
	}

	public virtual void RegisterEffect(GemType type, Effect effect) {
		_effectTypes[type] = effect;
	}

	// ---- layout ----

	public virtual void Reset() {
		ClearGems();
		foreach (GameObject deco in _decos.Values) Destroy(deco);
		_decos.Clear();
		foreach (GameObject fx in _fx) if (fx) Destroy(fx);
		_fx.Clear();
		_state.Reset();
		thisMoveClears = 0;
		thisMoveReturns = 0;
		thisMovePushes = 0;
	}

	public virtual void ClearGems() {
		foreach (Gem gem in _gems.Values) Destroy(gem.gameObject);
		_gems.Clear();
		_pending.Clear();
		_moved = null;
		_moving = false;
	}

	// Gems that still sit on a cell of the new layout stay.
	public virtual void LoadLevel(Level level) {
		_radius = level.boardRadius;
		_cells = level.cells;
		_cellSet = new HashSet<Hex>(_cells);
		foreach (Gem gem in gems) {
			if (!_cellSet.Contains(gem.hex)) {
				_gems.Remove(gem.hex);
				Destroy(gem.gameObject);
			}
		}
		List<Hex> perimeter = new List<Hex>();
		foreach (Hex hex in HexMap.GetRadius(0, 0, _radius + 1)) {
			if (InwardDirections(hex).Count > 0) perimeter.Add(hex);
		}
		_perimeter = perimeter.ToArray();

		foreach (BoardCell cell in _cellObjects) Destroy(cell.gameObject);
		_cellObjects.Clear();
		foreach (Hex hex in _cells) CreateCell(hex, false);
		foreach (Hex hex in _perimeter) CreateCell(hex, true);

		foreach (GameObject deco in _decos.Values) Destroy(deco);
		_decos.Clear();
		foreach (Hex hex in _perimeter) CreateDeco(new DecoLevelData("PerimeterHex", hex));
		foreach (DecoLevelData deco in level.decos) CreateDeco(deco);
		UpdateColors();
	}

	protected virtual void CreateCell(Hex hex, bool isPerimeter) {
		GameObject cellObject = (GameObject)Instantiate(cellPrefab);
		cellObject.name = "hex " + hex;
		cellObject.layer = gameObject.layer;
		cellObject.transform.parent = transform;
		cellObject.transform.position = HexMap.HexToPoint(hex);
		BoardCell cell = (BoardCell)cellObject.GetComponent(typeof(BoardCell));
		cell.hex = hex;
		cell.isPerimeter = isPerimeter;
		_cellObjects.Add(cell);
	}

	// One deco per hex; a deco whose type has no prefab is left out.
	public virtual void CreateDeco(DecoLevelData deco) {
		RemoveDeco(deco.hex);
		foreach (GameObject prefab in decoPrefabs) {
			if (prefab.name != deco.type) continue;
			GameObject decoObject = (GameObject)Instantiate(prefab);
			decoObject.name = deco.type + " " + deco.hex;
			decoObject.transform.parent = transform;
			decoObject.transform.position = HexMap.HexToPoint(deco.hex);
			_decos[deco.hex] = decoObject;
			return;
		}
	}

	public virtual void RemoveDeco(Hex hex) {
		GameObject deco;
		if (_decos.TryGetValue(hex, out deco)) {
			Destroy(deco);
			_decos.Remove(hex);
		}
	}

	public virtual void UpdateColors() {
		Color[] colors = Palettes.instance.currentPalette.colors;
		foreach (Gem gem in _gems.Values) gem.UpdateColor();
		foreach (BoardCell cell in _cellObjects) ((Quad)cell.GetComponent(typeof(Quad))).SetColor(colors[cell.isPerimeter ? 1 : 0]);
	}

	// Broadcast by Game at the end of every move: the perimeter cells take the outer colour again.
	public virtual void PerimeterUpdated(Hex[] perimeter) {
		Color outer = Palettes.instance.currentPalette.colors[1];
		foreach (BoardCell cell in _cellObjects) {
			if (cell.isPerimeter) ((Quad)cell.GetComponent(typeof(Quad))).SetColor(outer);
		}
	}

	public virtual void AddEffect(GameObject fx) {
		fx.transform.parent = transform;
		_fx.Add(fx);
	}

	// ---- queries ----

	public virtual int radius { get { return _radius; } }

	public virtual int boardSize { get { return _cells.Length; } }

	public virtual Hex[] perimeter { get { return _perimeter; } }

	public virtual BoardState state { get { return _state; } }

	public virtual bool isEmpty { get { return _gems.Count == 0; } }

	public virtual bool hasEmptyHexes { get { return EmptyHexes().Count > 0; } }

	public virtual bool isMoving { get { return _moving; } }

	public virtual Gem[] gems {
		get {
			Gem[] result = new Gem[_gems.Count];
			_gems.Values.CopyTo(result, 0);
			return result;
		}
	}

	public virtual Gem GetGem(Hex hex) {
		Gem gem;
		_gems.TryGetValue(hex, out gem);
		return gem;
	}

	public virtual Gem[] GetGems(Hex[] hexes) {
		List<Gem> result = new List<Gem>();
		foreach (Hex hex in hexes) {
			Gem gem = GetGem(hex);
			if (gem) result.Add(gem);
		}
		return result.ToArray();
	}

	public virtual Hex[] GetHexes(Gem[] gems) {
		Hex[] result = new Hex[gems.Length];
		for (int i = 0; i < gems.Length; i++) result[i] = gems[i].hex;
		return result;
	}

	// Board cells within radius of any seed, without the seeds' own hexes, each once.
	public virtual Hex[] GetPerimeterHexes(Gem[] seeds, int radius) {
		List<Hex> own = new List<Hex>(GetHexes(seeds));
		List<Hex> result = new List<Hex>();
		foreach (Gem seed in seeds) {
			foreach (Hex hex in HexMap.GetArea(seed.hex.u, seed.hex.v, radius)) {
				if (_cellSet.Contains(hex) && !own.Contains(hex) && !result.Contains(hex)) result.Add(hex);
			}
		}
		return result.ToArray();
	}

	public virtual List<Hex> EmptyHexes() {
		List<Hex> result = new List<Hex>();
		foreach (Hex hex in _cells) if (!_gems.ContainsKey(hex)) result.Add(hex);
		return result;
	}

	public virtual bool HasColor(int color_id) {
		foreach (Gem gem in _gems.Values) if (gem.color_id == color_id) return true;
		return false;
	}

	// The directions from hex whose next hex is a board cell.
	public virtual List<HexDirection> InwardDirections(Hex hex) {
		List<HexDirection> result = new List<HexDirection>();
		for (int i = 0; i < 6; i++) {
			if (_cellSet.Contains(HexMap.GetDirection(hex.u, hex.v, (HexDirection)i))) result.Add((HexDirection)i);
		}
		return result;
	}

	// The inward direction pointing most toward offset (the tapped point minus the hex centre);
	// the first inward direction for a tap at the centre.
	public virtual HexDirection GetPushDirection(Hex hex, Vector3 offset) {
		List<HexDirection> inward = InwardDirections(hex);
		Vector3 centre = HexMap.HexToPoint(hex);
		HexDirection best = inward[0];
		float bestDot = 0.0001f;
		foreach (HexDirection d in inward) {
			float dot = Vector3.Dot(offset, HexMap.HexToPoint(HexMap.GetDirection(hex.u, hex.v, d)) - centre);
			if (dot > bestDot) {
				bestDot = dot;
				best = d;
			}
		}
		return best;
	}

	protected virtual Scores _scores {
		get { return (Scores)Game.instance.GetComponent(typeof(Scores)); }
	}

	// ---- gems ----

	protected virtual Gem CreateGem(Hex hex, GemType type, int color_id, bool isBonus, bool isPushback) {
		bool powerup = type == GemType.EXPLODE || type == GemType.ELECTRIFY;
		GameObject gemObject = (GameObject)Instantiate(powerup ? powerupPrefab : gemPrefab);
		gemObject.transform.parent = transform;
		gemObject.transform.position = HexMap.HexToPoint(hex);
		Gem gem = (Gem)gemObject.GetComponent(typeof(Gem));
		gem.id = ++_gemIds;
		gem.hex = hex;
		gem.type = type;
		gem.color_id = color_id;
		gem.isBonus = isBonus;
		gem.isPushback = isPushback;
		gem.SetGemSize(Gem.scale);
		gem.UpdateColor();
		_gems[hex] = gem;
		return gem;
	}

	protected virtual void Drop(Gem gem, GameAction action) {
		gem.SetGemSize(Vector2.zero);
		GADropNewGem drop = (GADropNewGem)gem.gameObject.AddComponent(typeof(GADropNewGem));
		drop.Initialize(action);
		Managers.Animator.Run(drop);
	}

	protected virtual void Slide(Gem gem, GameAction action, Hex to) {
		GASlideFrom slide = (GASlideFrom)gem.gameObject.AddComponent(typeof(GASlideFrom));
		slide.Initialize(action, to);
		Managers.Animator.Run(slide);
	}

	// ---- board channel ----

	public virtual void EventCreateGem(ActionCreateGem action) {
		if (GetGem(action.hex)) return;
		Gem gem = CreateGem(action.hex, action.type, action.color_id, action.isBonus, action.isPushback);
		if (action.fromHex != null) {
			gem.transform.position = HexMap.HexToPoint(action.fromHex);
			Slide(gem, action, action.hex);
		}
		if (action.animType == GemAnimationType.DROP) Drop(gem, action);
	}

	public virtual void EventDropNewGem(ActionDropNewGem action) {
		List<Hex> empty = EmptyHexes();
		if (empty.Count == 0) return;
		Gem gem = CreateGem(empty[Random.Range(0, empty.Count)], action.type, action.color_id, action.isBonus, action.isPushback);
		Drop(gem, action);
	}

	// The existing gems of the run are shoved as cascades; the front one of a run of two or more
	// is a trick shot (it was knocked on from a distance).
	public virtual void EventPushFrom(ActionPushFrom action) {
		Hex from = action.hex;
		HexDirection dir = InwardDirections(from).Contains(pushDirection) ? pushDirection : GetPushDirection(from, Vector3.zero);
		List<Hex> run = new List<Hex>();
		Hex next = HexMap.GetDirection(from.u, from.v, dir);
		while (GetGem(next)) {
			run.Add(next);
			next = HexMap.GetDirection(next.u, next.v, dir);
		}
		Gem gem = CreateGem(from, GemType.NORMAL, action.color_id, action.isBonus, false);
		_moving = true;
		_moved = new List<Gem>();
		_moved.Add(gem);
		for (int i = run.Count - 1; i >= 0; i--) {
			_moved.Add(GetGem(run[i]));
			EventShoveGemAt(new ActionShoveGemAt(run[i], dir, true, run.Count > 1 && i == run.Count - 1));
		}
		EventShoveGemAt(new ActionShoveGemAt(from, dir, false, false));
	}

	// Moves the gem at hex one hex along direction, or off the board (crushed) when no cell is there.
	public virtual void EventShoveGemAt(ActionShoveGemAt action) {
		Gem gem = GetGem(action.hex);
		Hex to = HexMap.GetDirection(action.hex.u, action.hex.v, action.direction);
		_gems.Remove(action.hex);
		if (action.cascade) gem.isCascaded = true;
		if (action.trickShot) gem.isTrickShot = true;
		if (!_cellSet.Contains(to)) {
			_scores.AddScore(ScoreType.CRUSHED_GEM, gem, 1);
			gem.Remove();
			return;
		}
		gem.hex = to;
		gem.UpdateName();
		_gems[to] = gem;
		Slide(gem, action, to);
	}

	public virtual void EventRemoveGem(ActionRemoveGem action) {
		Gem gem = action.gem;
		if (!gem || GetGem(gem.hex) != gem) return;
		_gems.Remove(gem.hex);
		_pending.Remove(gem);
		if (action.clear) {
			thisMoveClears++;
			if (!gem.isPowerup) thisMoveReturns++;
			if (gem.isPushback) thisMovePushes++;
			foreach (GemClearPath path in GetComponents(typeof(GemClearPath))) path.AnimateGemClear(gem.gameObject);
			if (gem.color_id != -1 && !HasColor(gem.color_id) && !_state.colorsCleared.Contains(gem.color_id)) _state.colorsCleared.Add(gem.color_id);
			if (_gems.Count == 0) _state.boardCleared = true;
		}
		gem.Remove();
	}

	// A powerup set off by an explosion goes off on its own (a detonation); no bloom comes with it.
	public virtual void EventActivatePowerup(ActionActivatePowerup action) {
		Gem gem = action.gem;
		if (!gem || GetGem(gem.hex) != gem) return;
		gem.isActivated = true;
		SeedGroup group = new SeedGroup(new Gem[] { gem });
		group.AddPowerup(gem.type);
		_scores.AddScore(ScoreType.ACTIVATED_POWERUP, gem, 1);
		new ActionPlayCallout(new PlayCallout(BoardAction.CHAIN_EXPLOSION), 1).Queue();
		RunEffects(group, false);
	}

	public virtual void EventScoreCallout(ActionScoreCallout action) {
		GameObject callout = ObjectPool.instance.GetObjectForType("ScoreCallout", false);
		callout.transform.parent = transform;
		callout.transform.localPosition = HexMap.HexToPoint(action.gem.hex) + Vector3.up;
		((ScoreCallout)callout.GetComponent(typeof(ScoreCallout))).Display(action.score);
		_scores.DisplayScore(action.score, action.gem);
	}

	public virtual void EventStartFlash(ActionStartFlash action) {
		GameObject flashObject = (GameObject)Instantiate(flashPrefab);
		flashObject.transform.parent = transform;
		GAStartFlash flash = (GAStartFlash)flashObject.GetComponent(typeof(GAStartFlash));
		flash.Initialize(action);
		Managers.Animator.Run(flash);
	}

	public virtual void EventStartLevel(ActionStartLevel action) {
		GAStartLevel anim = (GAStartLevel)gameObject.AddComponent(typeof(GAStartLevel));
		anim.Initialize(action);
		Managers.Animator.Run(anim);
	}

	// ---- seeds and blooms ----

	protected virtual bool IsSeed(Gem gem) {
		if (_pending.Contains(gem)) return false;
		int color = gem.color_id;
		foreach (Hex hex in HexMap.GetNeighbours(gem.hex)) {
			Gem petal = GetGem(hex);
			if (!petal || _pending.Contains(petal)) return false;
			if (petal.color_id == -1) continue;
			if (color == -1) color = petal.color_id;
			else if (petal.color_id != color) return false;
		}
		return true;
	}

	// Once per beat pass: finds the seeds, groups touching ones and sets off their blooms.
	public virtual void Process() {
		List<Gem> moved = _moved;
		_moved = null;
		List<Gem> seeds = new List<Gem>();
		foreach (Hex hex in _cells) {
			Gem gem = GetGem(hex);
			if (gem && IsSeed(gem)) seeds.Add(gem);
		}
		if (seeds.Count == 0) return;

		bool lucky = Game.instance.fractalChain;
		List<List<Gem>> groups = new List<List<Gem>>();
		while (seeds.Count > 0) {
			List<Gem> group = new List<Gem>();
			group.Add(seeds[0]);
			seeds.RemoveAt(0);
			for (int i = 0; i < group.Count; i++) {
				foreach (Hex hex in HexMap.GetNeighbours(group[i].hex)) {
					Gem gem = GetGem(hex);
					if (gem && seeds.Remove(gem)) group.Add(gem);
				}
			}
			groups.Add(group);
		}

		List<Gem> bloomed = new List<Gem>();
		foreach (List<Gem> seedList in groups) {
			SeedGroup group = new SeedGroup(seedList.ToArray());
			List<Gem> area = new List<Gem>(seedList);
			foreach (Gem seed in seedList) {
				foreach (Gem petal in GetGems(HexMap.GetNeighbours(seed.hex))) if (!area.Contains(petal)) area.Add(petal);
			}
			foreach (Gem gem in area) {
				if (group.color_id == -1 && gem.color_id != -1) group.color_id = gem.color_id;
				if (gem.isPowerup && !gem.isActivated) {
					gem.isActivated = true;
					group.AddPowerup(gem.type);
					_scores.AddScore(ScoreType.ACTIVATED_POWERUP, gem, 1);
				}
			}
			bloomed.AddRange(area);

			_state.bloomCount += seedList.Count;
			_state.largestCluster = Mathf.Max(_state.largestCluster, seedList.Count);
			// Hyper bloom: a seed whose six neighbours are seeds too (a flower of seeds).
			foreach (Gem seed in seedList) {
				if (System.Array.TrueForAll(HexMap.GetNeighbours(seed.hex), h => seedList.Contains(GetGem(h)))) _state.hyperBloom = true;
			}
			// Final bloom: a bloom made by the last push.
			if (Game.instance.pushes == 0) _state.finalBloom = true;

			_scores.bloomCount = seedList.Count;
			RunEffects(group, true);
			_scores.bloomCount = 1;

			int explodes = group.powerups.ContainsKey(GemType.EXPLODE) ? group.powerups[GemType.EXPLODE] : 0;
			int links = group.powerups.ContainsKey(GemType.ELECTRIFY) ? group.powerups[GemType.ELECTRIFY] : 0;
			if (explodes + links > 0) new ActionPlayCallout(new PowerupCallout(seedList.Count, group.area.Length, explodes, links, lucky), 1).Queue();
			else if (seedList.Count > 1 || lucky) new ActionPlayCallout(new ComboCallout(seedList.Count, lucky), 1).Queue();
		}
		if (groups.Count > 1) new ActionPlayCallout(new MultiBloomCallout(Mathf.Min(groups.Count, 6)), 1).Queue();
		// Perfect bloom: every gem the push moved (and still on the board) bloomed on the push pass.
		if (moved != null && moved.TrueForAll(g => GetGem(g.hex) != g || bloomed.Contains(g))) _state.perfectBloom = true;
	}

	// Flashes the group, then runs bloom (if asked) and each powerup effect in turn; every effect
	// widens the area and queues its removals.
	protected virtual void RunEffects(SeedGroup group, bool bloom) {
		List<Effect> effects = new List<Effect>();
		if (bloom) effects.Add(_effectTypes[GemType.BLOOM]);
		GemType top = GemType.BLOOM;
		if (group.powerups.ContainsKey(GemType.EXPLODE)) {
			effects.Add(_effectTypes[GemType.EXPLODE]);
			top = GemType.EXPLODE;
		}
		if (group.powerups.ContainsKey(GemType.ELECTRIFY)) {
			effects.Add(_effectTypes[GemType.ELECTRIFY]);
			top = GemType.ELECTRIFY;
		}
		ActionStartFlash flash = new ActionStartFlash(group, top);
		flash.Queue();
		foreach (Effect effect in effects) {
			effect.GetArea(group);
			foreach (Gem gem in GetGems(group.area)) _pending.Add(gem);
			effect.DoAction(group);
			flash.ScreenShake(Mathf.Max(flash.screenShakeAmount, effect.screenShake));
		}
	}

	// End of a move.
	public virtual void ClearCascades() {
		foreach (Gem gem in _gems.Values) {
			gem.isCascaded = false;
			gem.isTrickShot = false;
		}
		_moving = false;
	}
}

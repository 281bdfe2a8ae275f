/*
 * Runs two shine effects over the board's gems, leaving the animation itself to each gem's shine
 * component. ShineWave builds a list of hex rows covering the board on its first run, then lights
 * the gem on each hex one row at a time. IntermittentShine instead starts delayed shines on a
 * random handful of non-powerup gems.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BoardShine : MonoBehaviour
{
	public Board board;
	
	private float 						_shineRowTime = 0.1f;
	private List<Hex[]> 			_shineWaveRows;
	private Dictionary<Hex, int> _hexRadius;
	private bool 						_shining = false;
	private float 					_shineDelay = 2;
	private float						_gemPercentage = 0.2f;

	public virtual void Awake ()
	{
		_shineWaveRows = new List<Hex[]>();
	}
	
	public virtual IEnumerator ShineWave ()
	{
		// Rows are built only on the first call; later waves reuse the cached list.
		if (_shineWaveRows.Count == 0) _prepShineWave();
		
		foreach (Hex[] row in _shineWaveRows) {
			foreach (Hex hex in row) {
				Gem gem = board.GetGem(hex);
				if (gem) gem.shine.StartShine();
			}
			// One pause per row, so a wave lasts rows times 0.1 s; for example, 15 rows take 1.5
			// s.
			yield return new WaitForSeconds(_shineRowTime);
		}
	}
	
	private void _prepShineWave ()
	{
		int boardSize = 10;
		_hexRadius = new Dictionary<Hex, int>();
		for (int i = 0; i < boardSize; i++) {
			Hex[] hexes = HexMap.GetRadius(0, 0, i);
			foreach (Hex hex in hexes) {
				// Every walk below stops at the first hex missing from this map, so it bounds the
				// rows to rings 0 to 9 around the origin.
				_hexRadius[hex] = i;
			}
		}
		
		_shineWaveRows.Clear();
		Hex rowStart = new Hex(0, 0);
		_hexRadius[rowStart] = 1;
		for (; _hexRadius.ContainsKey(rowStart); rowStart = HexMap.GetDirection(rowStart.u, rowStart.v, HexDirection.W)) {
			// Inserting at the front puts the westmost row first; the NW rows are appended after
			// the origin's row.
			_shineWaveRows.Insert(0, _CollectBoardRow(rowStart));
		}
		
		rowStart = HexMap.GetDirection(0, 0, HexDirection.NW);
		for (; _hexRadius.ContainsKey(rowStart); rowStart = HexMap.GetDirection(rowStart.u, rowStart.v, HexDirection.NW)) {
			_shineWaveRows.Add(_CollectBoardRow(rowStart));
		}
	}
	
	private Hex[] _CollectBoardRow (Hex hex)
	{
		Hex current = hex;
		var row = new UnityScript.Lang.Array();
		
		// Walks NE from the given hex, itself included, then SW from its neighbour, prepending, so
		// each row runs from its SW end to its NE end.
		for ( ; _hexRadius.ContainsKey(current); current = HexMap.GetDirection(current.u, current.v, HexDirection.NE)) {
			row.push(current);
		}
		
		current = HexMap.GetDirection(hex.u, hex.v, HexDirection.SW);
		for ( ; _hexRadius.ContainsKey(current); current = HexMap.GetDirection(current.u, current.v, HexDirection.SW)) {
			row.unshift(current);
		}
		
		return (Hex[]) row.ToBuiltin(typeof(Hex));
	}
	
	public virtual void StartShine ()
	{
		_shining = true;
	}
	
	public virtual void StopShine ()
	{
		_shining = false;
	}
	
	public virtual IEnumerator IntermittentShine ()
	{
		Gem[] gems = board.gems;
		// For example, with 50 gems and Random.value 0.5, ceil(0.5 × 0.2 × 50) gives 5 picks;
		// picks can repeat and powerups are skipped, so fewer may shine.
		var gemCount = (int) Mathf.Ceil(Random.value * _gemPercentage * gems.Length);
		while(gemCount-- > 0) {
			Gem gem = gems[Random.Range(0, gems.Length)];
			if (!gem.isPowerup) StartCoroutine(gem.shine.StartShine(Random.value * _shineDelay));
		}
		// All shines are started above, so this coroutine ends at once.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
}

/*
 * Three callout types turn board events into display text, a type label and a rank. Each one
 * prefixes its text with a multiplier such as "3x " once its count is above one. Ranks fall in
 * fixed bands: 101 for bonus clears, 110 plus the bloom count for multi-blooms, and 160 to 190 for
 * powerup plays, plus 500 when lucky. A powerup play with no links and no explosions falls back to
 * the base combo text and rank.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BonusCallout : PlayCallout {
	
	public BonusCallout () : base(BoardAction.BONUS_CLEAR) {
	}
	
	/// <summary>
	/// A count of 7 or more switches the label from Bonus Clear to Bonus Blitz.
	/// </summary>
	static int BLITZ = 7;
	public override string ToString () {
		// A count of 1 or less gives no prefix; for example, count 7 gives "7x Bonus Blitz".
		return (count <= 1 ? string.Empty : count.ToString() + "x ") + type;
	}

	public override string type {
		get {
			return count >= BLITZ ? "Bonus Blitz" : "Bonus Clear";}
	}

	public override int rank {
		get {
			return 101;}
	}
}

[Serializable]
public class MultiBloomCallout : PlayCallout {
	
	protected int bloomCount;
	
	protected UnityScript.Lang.Array numbers;
	
	public MultiBloomCallout (int blooms) : base(BoardAction.MULTI_BLOOM) {
		// These words are indexed directly by bloom count, so two blooms read Twin.
		this.numbers = new UnityScript.Lang.Array( new string[] {"zero", "one", "Twin", "Triplet", "Quadruplet", "Quintuplet", "Glorious"});
		this.bloomCount = blooms;
	}
	
	public override string ToString () {
		// For example, count 2 with three blooms gives "2x Triplet MultiBloom".
		return  (count <= 1 ? string.Empty : count.ToString() + "x ") + numbers[Mathf.Min(bloomCount, numbers.length - 1)] + " MultiBloom";
	}

	public override string type {
		get {
			// Clamped as in ToString, so a bloom count of 7 or more reads "Glorious".
			return (string)numbers[Mathf.Min(bloomCount, numbers.length - 1)] + base.type;}
	}

	public override int rank {
		get {
			// A Triplet gives 113, which keeps every multi-bloom above the bonus clear's 101.
			return 110+bloomCount;}
	}
}

[Serializable]
public class PowerupCallout : ComboCallout {
	
	protected int[] thresholds;
	
	protected UnityScript.Lang.Array adjectives;
	
	protected int adjectindex;
	
	protected int linkCount;
	
	protected int explodeCount;

	
	public PowerupCallout (int seedCount, int areaSize, int explodeCount, int linkCount, bool lucky) : base(seedCount, lucky) {
		// These thresholds run parallel to the adjectives below, and the constructor picks the
		// last threshold that is not above areaSize.
		this.thresholds = new int[] {
			0, 25, 50, 85, 140, 190, 300};
		this.adjectives = new UnityScript.Lang.Array(new string[] {
			string.Empty, "Tremendous ", "Massive ", "Gigantic ", "Colossal ", "Gargantuan ", "ThermoNuclear "});
		this.linkCount = linkCount;
		this.explodeCount = explodeCount;
		// The loop stops at the first threshold above areaSize and keeps the index of the last one
		// passed. For example, areaSize 100 passes 0, 25, 50 and 85, which gives index 3
		// (Gigantic). A negative area never enters the loop, so the index stays 0.
		for (int i = 0; i < thresholds.Length && thresholds[i] <= areaSize; i++) {
			adjectindex = i;}
	}
	
	public override string ToString ()
	{
		// Adjectives apply only to link or explode plays; a plain combo uses the base text.
		return linkCount != 0 || explodeCount != 0 ? (string)adjectives[adjectindex] + this.type : base.ToString();
	}

	
	public override string type {
		get {
			// Links take priority: any link count gives Electrify or AfterShock, and explosions
			// matter only when there are no links.
			return linkCount == 0 ?
				explodeCount == 0 ? 
					base.type
					: lucky ? "After'Splode" : "Explode"
						: lucky ? "AfterShock" : "Electrify";}
	}

	public override int rank {
		get {
			// The lucky bonus is added only outside the plain-combo case. For example, links and
			// explosions together while lucky give 190 + 500 = 690.
			return explodeCount == 0 && linkCount == 0 ? base.rank :
				(explodeCount != 0 && linkCount == 0 ? 160 :
					linkCount != 0 && explodeCount == 0 ? 180 :
					explodeCount != 0 && linkCount != 0 ? 190 : 0)
					+ (lucky ? 500 : 0);}
	}
}

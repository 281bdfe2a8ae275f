/*
 * An explosion effect. GetArea grows a seed group to the perimeter hexes at radius 2 around its
 * seeds plus the seeds' own hexes, and records per-hex timing and gem ids. DoAction then queues
 * removal and scoring for each gem, or an activation for unused powerups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Type = System.Type;

[System.Serializable]
public class ExplodeEffect : Effect {

  public ExplodeEffect() {
  }

  public override void Awake() {
    type = GemType.EXPLODE;
    base.Awake();
  }
  public override void DoAction(SeedGroup seedGroup){
    foreach(Gem gem in seedGroup.seeds) {
      gem.isCascaded = false;
      gem.isTrickShot = false;
      TestGemSpecialProperties(gem);
      if (gem.isPowerup) {
        // This reads areaTiming for the gem's hex, so GetArea must have run first; a missing key
        // would throw.
        seedGroup.powerupTiming[gem.hex] = new PowerupInfo(gem.type, seedGroup.areaTiming[gem.hex], true);
      }
      if( gem.isPowerup && !gem.isActivated && gem.type != GemType.ELECTRIFY){
        Managers.Actions.RemoveAction(gem.GetHashCode(), 0);
        new ActionActivatePowerup(gem).Queue();
        // Powerups activated here are marked not to detonate; ELECTRIFY and already activated
        // powerups fall through to plain removal.
        seedGroup.powerupTiming[gem.hex].detonate = false;
      }
      else {
        new ActionRemoveGem(gem, true).Queue();
        _scores.AddScore("Kaboom!", gem, 1);
      }
    }
    ScoreSpecialProperties();
  }

  public override Hex[] GetArea(SeedGroup seedGroup) {
    int radius = 2;
    Hex[] hexes = (Hex[]) new UnityScript.Lang.Array((IEnumerable)board.GetPerimeterHexes(seedGroup.seeds, radius)).Concat(board.GetHexes(seedGroup.seeds)).ToBuiltin(typeof(Hex));
    seedGroup.seeds = board.GetGems(hexes);
    seedGroup.area = hexes;
    seedGroup.areaTimingDelay ++;
    foreach(Hex hex in hexes){
      // Hexes timed by an earlier pass keep their earlier delay.
      if (!seedGroup.areaTiming.ContainsKey(hex)) seedGroup.areaTiming[hex] = seedGroup.areaTimingDelay;
    }
    cleared = 0;
    foreach( Gem gem in seedGroup.seeds){
      seedGroup.gemList[gem.hex] = gem.id;
      cleared++;
    }
    shakeAmount = 20;
    return seedGroup.area;
  }
}

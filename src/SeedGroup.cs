/*
 * Holds a group of seed gems, the per-hex timing, powerup and gem-id tables that effects fill in,
 * and a count per powerup type.
 */
using UnityEngine;
using System.Collections.Generic;
using Type = System.Type;

[System.Serializable]
public class SeedGroup {
  public int color_id;
  public Gem[] seeds;
  public Dictionary<GemType, int> powerups;
  public Hex[] area;
  public Dictionary<Hex, int> areaTiming;
  public int areaTimingDelay;
  public Dictionary<Hex, PowerupInfo> powerupTiming;
  public Dictionary<Hex, int> gemList;

  public SeedGroup(Gem[] seeds) {
    color_id          = -1;
    powerups          = new Dictionary<GemType, int>();
    areaTiming        = new Dictionary<Hex, int>();
    powerupTiming     = new Dictionary<Hex, PowerupInfo>();
    gemList           = new Dictionary<Hex, int>();
    this.seeds        = seeds;
    
    // Takes the first gem colour other than -1; with no such gem, or no seeds, color_id stays -1.
    foreach(Gem gem in seeds) {
      if (gem.color_id != -1) {
        color_id = gem.color_id;
        break;
      }
    }
    
    AddPowerup(GemType.BLOOM);
  }

  public virtual int AddPowerup(GemType type) {
    if (!powerups.ContainsKey(type)) {
      powerups[type] = 0;
    }
    // Returns the new count, so the first add of a type gives 1.
    powerups[type]++;

    return powerups[type];
  }
}

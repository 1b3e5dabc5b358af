/*
 * Identifies which server host to use; every value is set explicitly, with AUTO at 100 and NONE at
 * -1.
 */
namespace Types {
  public enum HostAlias {
    AUTO        = 100,
    NONE        = -1,
    DEV         = 0,
    DEV_TEST    = 1,
    LocalHost   = 2,
    Meinside    = 3,
    Naze        = 4,
    Haha6127    = 5,
    JSKong      = 6,
    JKHWANGBO   = 7,
    GHPARK      = 8,
    S2635       = 9,
    Asdf        = 10,
    AsdfLinux   = 11,
    SOJUNG      = 12,
    SHPARK      = 13,
    INDRA       = 14,
    /// <summary>
    /// Numbering jumps from 14 to 20 here, so the values are not contiguous and cannot be walked by
    /// incrementing.
    /// </summary>
    ECS_APN2    = 20,
    DEV_USW1    = 21,
    DEV_USE1    = 22,
  }  
}

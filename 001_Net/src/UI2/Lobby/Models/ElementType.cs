/*
 * Kinds of lobby model element; Monsetr is zero and therefore the default value.
 */
namespace UI2.Lobby.Models {
  public enum ElementType {
    Monsetr,
    Skill,
    Summoner,
  }

}

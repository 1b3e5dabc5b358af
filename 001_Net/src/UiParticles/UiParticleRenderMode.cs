/*
 * Render modes for UI particles, Billboard or StreachedBillboard, with their values fixed at zero
 * and one.
 */
namespace UiParticles {
  public enum UiParticleRenderMode {
    Billboard = 0,
    StreachedBillboard = 1
  }
}

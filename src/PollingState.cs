/*
 * Two-valued polling state, either Ready or Pending.
 */
namespace CydaVel
{
    public enum PollingState
    {
        Ready,
        Pending
    }
}

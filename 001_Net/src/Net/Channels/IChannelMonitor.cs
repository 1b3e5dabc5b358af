/*
 * Observer told when a channel becomes active or goes inactive.
 */
namespace Net.Channels {
  public interface IChannelMonitor {
    void ChannelInactive(Channel channel);
    void ChannelActive(Channel channel);
  }
}

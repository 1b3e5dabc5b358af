/*
 * A handler in a chain linked both ways through Next and Prev that receives a channel's read,
 * read-complete, active and inactive events, and carries an IsTail flag.
 */
using System;

namespace Net.Channels {
  public interface IChannelHandler {
    IChannelHandler Next { get; set; }
    IChannelHandler Prev { get; set; }
    bool IsTail { get; set; }
    void ChannelRead(Channel channel, Object msg);
    void ChannelActive(Channel channel);
    void ChannelInactive(Channel channel);
    void ChannelReadComplete(Channel channel);
  }
}

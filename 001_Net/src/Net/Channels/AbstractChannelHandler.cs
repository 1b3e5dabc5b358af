namespace Net.Channels
{
    /// <summary>
    /// Passes every event on to the next handler, unless this one is the tail; subclasses override
    /// the events they handle.
    /// </summary>
    public abstract class AbstractChannelHandler : IChannelHandler
    {
        public IChannelHandler Next { get; set; }

        public IChannelHandler Prev { get; set; }

        public bool IsTail { get; set; }

        public virtual void ChannelRead(Channel channel, object msg)
        {
            if (!IsTail)
            {
                Next.ChannelRead(channel, msg);
            }
        }

        public virtual void ChannelActive(Channel channel)
        {
            if (!IsTail)
            {
                Next.ChannelActive(channel);
            }
        }

        public virtual void ChannelInactive(Channel channel)
        {
            if (!IsTail)
            {
                Next.ChannelInactive(channel);
            }
        }

        public virtual void ChannelReadComplete(Channel channel)
        {
            if (!IsTail)
            {
                Next.ChannelReadComplete(channel);
            }
        }
    }
}

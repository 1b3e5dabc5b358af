/*
 * Static data load failure; the message names the failing path.
 */
using System;

namespace Common.StaticInfo {
    public class ResourceLoadFailedException : Exception {
        public ResourceLoadFailedException(string path) : base(string.Format("Resource load failed : {0}", path)) {
        }
    }
}

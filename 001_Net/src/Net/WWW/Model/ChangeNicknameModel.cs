/*
 * Response model holding a nickname string alongside the standard error fields.
 */
using Common;

namespace Net.WWW.Model
{
    public class ChangeNicknameModel : DefaultResponseModel
    {
        public string Nick;
    }
}

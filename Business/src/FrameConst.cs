using Common.Extensions;
using Common.Model;

namespace Business
{
    public class FrameConst
    {
        static readonly bool TYPE = false;
        public static bool IsQuadaZa
        {
            get
            {
#if DEBUG
                return true;
#else
            return false;
#endif
            }
        }
    }
}

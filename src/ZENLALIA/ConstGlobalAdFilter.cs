/*
 * Answers every placement with the same allow flag, fixed at construction.
 */
using ValleRia.Ads;

namespace ZENLALIA {
    public class ConstGlobalAdFilter : IGlobalAdFilter {
        private bool m_allow;

        public ConstGlobalAdFilter(bool _allow) {
            m_allow = _allow;
        }

        public bool AllowAds(AdPlacement _placement) {
            return m_allow;
        }
    }
}

using ValleRia.Actions;

namespace ZENLALIA.Flow.DailyBoost
{
    /// <summary>
    /// Holds the parameters that are necessary to prepare the whole Main Menu.
    /// </summary>
    public class MainMenuData
    {
        /// <summary>
        /// All values are fixed here and exposed through read-only properties, so changing a
        /// setting means building a new instance. Nothing is checked, so any of the optional values
        /// may arrive as null or zero.
        /// </summary>
        public MainMenuData(
            string _logoContainerName,
            float _logoSlideTime,
            Interpolation.type _logoEasing,
            string _playerName,
            IAction _onBegin,
            IAction _onFinished,
            bool _showSprocketBubble)
        {
            m_logoContainerName = _logoContainerName;
            m_logoSlideTime = _logoSlideTime;
            m_logoEasing = _logoEasing;
            m_playerName = _playerName;
            m_onBegin = _onBegin;
            m_onFinished = _onFinished;
            m_showSprocketBubble = _showSprocketBubble;
        }
        
        /// <summary>
        /// [Optional] The name of the GUI Container with all the elements necessary to display the Daily Logo.
        /// </summary>
        public string LogoContainerName
        {
            get { return m_logoContainerName; }
        }

        /// <summary>
        /// [Optional] The time, in seconds, it takes for the daily logo to slide into the Main Menu grid.
        /// </summary>
        public float LogoSlideTime
        {
            get { return m_logoSlideTime; }
        }

        /// <summary>
        /// [Optional] The type of easing applied to the logo slide.
        /// </summary>
        public Interpolation.type LogoEasing
        {
            get { return m_logoEasing; }
        }

        /// <summary>
        /// [Optional] Action executed when prepartion begins.
        /// </summary>
        public IAction OnBegin
        {
            get { return m_onBegin; }
        }

        /// <summary>
        /// [Optional] Action executed when prepartion has concluded. This is the last step in the preparation process.
        /// </summary>
        public IAction OnFinished
        {
            get { return m_onFinished; }
        }

        /// <summary>
        /// [Optional] The Player Name to display in the UI.
        /// </summary>
        public string PlayerName
        {
            get { return m_playerName; }
        }

        /// <summary>
        /// [Optional] Whether or not the Sprocket bubble should be shown by default.
        /// </summary>
        public bool ShowSprocketBubble
        {
            get { return m_showSprocketBubble; }
        }

        /// <summary>
        /// These fields are written only by the constructor. Keep it that way if code elsewhere
        /// holds on to an instance and expects its settings to stay the same.
        /// </summary>
        private string m_logoContainerName;
        private float m_logoSlideTime;
        private Interpolation.type m_logoEasing;
        private string m_playerName;
        private IAction m_onBegin;
        private IAction m_onFinished;
        private bool m_showSprocketBubble;
    }
}

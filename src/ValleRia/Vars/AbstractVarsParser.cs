namespace ValleRia.Vars
{
	/// <summary>
	/// Holds the node handler that receives parsed nodes; subclasses supply SourceType and the
	/// parsing itself.
	/// </summary>
	public abstract class AbstractVarsParser : IParser
	{
		//===================================
		// Private
		//===================================

		private INodeHandler m_handler;

		//===================================
		// Abstract
		//===================================

		public abstract ParsingSourceType SourceType
		{
			get;
		}

		//===================================
		// Public
		//===================================

		/// <summary>
		/// Constructor.
		/// </summary>
		public AbstractVarsParser(INodeHandler _handler)
		{
			m_handler = _handler;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public AbstractVarsParser(IVarEntryFactory _factory)
		{
			// With only a factory, a StandardNodeHandler is built around it, so nodes become vars
			// the way that handler decides.
			m_handler = new StandardNodeHandler(_factory);
		}

		/// <summary>
		/// Returns the node handler that was provided by the constructor.
		/// </summary>
		public INodeHandler NodeHandler
		{
			get
			{
				return m_handler;
			}
		}

		/// <summary>
		/// Will return null by default. If you want it, provide your own
		/// object indicating the type of the source you are using. With this,
		/// you can create a custom implementation of the IParser interface and
		/// you will be able to tell this server code on which custom source
		/// type you want to operate.
		/// </summary>
		public virtual string CustomSourceTypeID
		{
			get
			{
				return null;
			}
		}
	}
}

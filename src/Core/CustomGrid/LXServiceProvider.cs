using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;



namespace GalveDex.Core.CustomGrid
{
	/// <summary>
	/// Only to allow internal type converters work with property grid
	/// </summary>
	internal class LXServiceProvider : IServiceProvider
	{
		
		LXUIService service; 
		internal LXServiceProvider(PropertyGrid grid)
		{
			service = new LXUIService(grid);
		}

		/// <summary>
		/// Only IUIService is answered, with the one LXUIService bound to the grid; every other
		/// type gets null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(IUIService))
				return service;
			return null;
		}

	}
}

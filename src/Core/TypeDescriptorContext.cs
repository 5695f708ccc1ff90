using System;
using System.ComponentModel;

namespace GalveDex.Core
{
	/// <summary>
	/// Use this type converter to "override" type descriptor context without component and component change notify.
	/// </summary>
	public class TypeDescriptorContext : ITypeDescriptorContext, IServiceProvider
	{
		/// <summary>
		/// Gets the container representing this TypeDescriptorContext. This implementation returns
		/// always null.
		/// </summary>
		public IContainer Container
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the object that should be browsed. The instance is a ICustomTypeDescriptor. 
		/// </summary>
		public object Instance
		{
			get
			{
				// Converters reading context.Instance get the descriptor passed to the
				// constructor.
				return typeDescriptor;
			}
		}

		/// <summary>
		/// Gets the PropertyDescriptor. This implementation returns always null.
		/// </summary>
		public PropertyDescriptor PropertyDescriptor
		{
			get
			{
				return null;
			}
		}

		// The ICustomTypeDescriptor that is used to access the services.
		private ICustomTypeDescriptor typeDescriptor = null;
	
		/// <summary>
		/// Creates an instance of TypeDescriptorContext.
		/// </summary>
		/// <param name="typeDescriptor"> The ICustomTypeDescriptor (the object to browse)</param>
		public TypeDescriptorContext(ICustomTypeDescriptor typeDescriptor)
		{
			this.typeDescriptor = typeDescriptor;
		}

		/// <summary>
		/// Retrieves the service object for the specified type.
		/// </summary>
		/// <param name="serviceType">A Type representing the service to retrieve.</param>
		/// <returns>
		/// Retrieves the service object for the specified type. This implementation returns always null.
		/// </returns>
		public object GetService(Type serviceType)
		{
			// No services are offered, so any converter asking for one gets null.
			return null;
		}

		/// <summary>
		/// Raises the ComponentChanging event.
		/// </summary>
		/// <returns>true if this event can be changed; otherwise, false. This implementation returns always true.</returns>
		public bool OnComponentChanging()
		{
			// The change is always allowed and nothing is raised. OnComponentChanged also does
			// nothing, so edits through this context produce no change notifications.
			return true;
		}

		/// <summary>
		/// Raises the ComponentCanged even.
		/// </summary>
		public void OnComponentChanged()
		{			
			// no implementation needed
		}
	}
}

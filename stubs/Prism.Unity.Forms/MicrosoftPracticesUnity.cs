// Stands in for Prism.Unity.Forms (not the real library): the namespace Microsoft.Practices.Unity that App.cs imports,
// kept as a thin layer over the served Unity 5.11.10 (namespace Unity) for the calls the app makes.
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity
{
	/// <summary>
	/// One instance per container, made on first resolve.
	/// </summary>
	public class ContainerControlledLifetimeManager : global::Unity.Lifetime.ContainerControlledLifetimeManager
	{
	}

	public static class UnityContainerExtensions
	{
		public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container) where TTo : TFrom
		{
			return global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(container);
		}

		public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, ITypeLifetimeManager lifetimeManager) where TTo : TFrom
		{
			return global::Unity.UnityContainerExtensions.RegisterType<TFrom, TTo>(container, lifetimeManager);
		}

		public static IUnityContainer RegisterType<T>(this IUnityContainer container)
		{
			return global::Unity.UnityContainerExtensions.RegisterType<T>(container);
		}
	}
}

// Stand-in for System.Windows.Interactivity (Blend SDK behaviours): not served by the package registry here.
namespace System.Windows.Interactivity
{
    /// <summary>
    /// A piece of behaviour that is attached to one element. Attach hands the element over and
    /// calls OnAttached; Detach calls OnDetaching and lets the element go.
    /// </summary>
    public abstract class Behavior : DependencyObject
    {
        private DependencyObject associatedObject;

        protected DependencyObject AssociatedObject
        {
            get { return associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    /// <summary>
    /// A behaviour for elements of type T; AssociatedObject is the attached element.
    /// </summary>
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}

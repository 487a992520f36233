/*
 * Periodically re-applies the binding on one dependency property of the element it is attached to,
 * so the bound value is read again on a timer. Attaching resolves the property from PropertyName
 * by reflection, sets the timer interval from UpdateInterval and starts a DispatcherTimer. Each
 * tick then reapplies the existing binding's ParentBinding. Changing UpdateInterval later updates
 * the running timer through the property-changed callback, and detaching stops the timer and drops
 * the resolved property.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace JallaVel
{
    public class AutoupdatePropertyBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Created once per behavior in the constructor and reused across attach and detach. Its
        /// Tick handler is wired only there.
        /// </summary>
        private readonly DispatcherTimer _timer;

        private DependencyProperty _targetProperty;
        /// <summary>
        /// Milliseconds between refreshes, with a default of 1000 (one second). The change callback
        /// pushes each new value straight to the timer; for example, setting 250 makes it tick
        /// every 250 ms.
        /// </summary>
        public static readonly DependencyProperty UpdateIntervalProperty = DependencyProperty.Register("UpdateInterval", typeof(double), typeof(AutoupdatePropertyBehavior), new PropertyMetadata(1000.0, (o, args) =>
                                                                                                                                                                       {
                                                                                                                                                                           var behavior = o as AutoupdatePropertyBehavior;
                                                                                                                                                                           if (behavior == null) return;

                                                                                                                                                                           behavior.RefreshInterval();
                                                                                                                                                                       }));

        /// <summary>
        /// Name of the target property without the "Property" suffix. It is read only in
        /// OnAttached, so it must be set before attaching, and later changes have no effect.
        /// </summary>
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register("PropertyName",
                                                                                                     typeof(string),
                                                                                                     typeof(AutoupdatePropertyBehavior),
                                                                                                     null);

        public AutoupdatePropertyBehavior()
        {
            _timer = new DispatcherTimer();
            _timer.Tick += TimerOnTick;
        }

        public double UpdateInterval
        {
            get { return (double)GetValue(UpdateIntervalProperty); }
            set { SetValue(UpdateIntervalProperty, value); }
        }

        public String PropertyName
        {
            get { return (String)GetValue(PropertyNameProperty); }
            set { SetValue(PropertyNameProperty, value); }
        }

        protected override void OnAttached()
        {
            // Resolves the DependencyProperty by reflection on the public static field named
            // PropertyName + "Property", following the usual registration naming pattern, also on
            // base classes. Example: "Text" looks up TextProperty.
            var field = AssociatedObject.GetType().GetField(PropertyName + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            // Both lookups throw instead of attaching a behavior that would do nothing.
            if (field == null)
            {
                throw new InvalidOperationException("Property '" + PropertyName +
                                                    "' not found in associated object.");
            }

            // The field is static, so the object passed to GetValue is ignored. The as-cast
            // rejects fields of any other type.
            _targetProperty = field.GetValue(AssociatedObject) as DependencyProperty;
            if (_targetProperty == null)
            {
                throw new InvalidOperationException("Property '" + PropertyName +
                                                    "' is not a DependencyProperty.");
            }
            // The interval is set before Start, so the first tick already uses UpdateInterval.
            RefreshInterval();
            _timer.Start();
        }

        protected override void OnDetaching()
        {
            _timer.Stop();
            _targetProperty = null;
        }

        private void RefreshInterval()
        {
            _timer.Interval = TimeSpan.FromMilliseconds(UpdateInterval);
        }

        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // Properties without a binding are skipped. Setting the same ParentBinding again
            // creates a fresh expression, which reads the source value anew; a binding whose
            // converter depends on the current time therefore yields a new result on each tick.
            var bindingExpression = AssociatedObject.GetBindingExpression(_targetProperty);
            if (bindingExpression != null)
            {
                AssociatedObject.SetBinding(_targetProperty, bindingExpression.ParentBinding);
            }
        }
    }
}

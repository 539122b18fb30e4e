using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace AutoIP
{
    /// <summary>
    /// Runs controls' Validating handlers through reflection, so all form checks can be run on
    /// demand.
    /// </summary>
    class Validation
    {
        /// <summary>
        /// Call this method within the constructor of your form.
        /// </summary>
        /// <param name="controls">Just pass in the Controls property 
        /// of the form</param>
        /// <returns></returns>
        public static bool hasValidationErrors(
            Control.ControlCollection controls)
        {
            // Keeps going after a failure, so every control, including nested children, has its
            // handlers run.
            var hasErrors = false;
            foreach (Control c in controls)
            {
                if (!IsValid(c))
                {
                    hasErrors = true;
                }

                if (c.HasChildren)
                {
                    if (hasValidationErrors(c.Controls))
                    {
                        hasErrors = true;
                    }
                }
            }



            return hasErrors;
        }

        /// <summary>
        /// This function will cycle through all the delegates that are 
        /// subscribed to the control eventsource.  If the delegate 
        /// sets e.Cancel = true Then we will return false.
        /// </summary>
        /// <param name="eventSource">The control to validate</param>
        /// <returns>False if the control fails validation.  True 
        /// otherise</returns>
        private static bool IsValid(object eventSource)
        {
            // The value of this static field is the key for the Validating handlers in the
            // control's Events list (Mono names the field ValidatingEvent).
            string eventName = "EventValidating";
            Type tObj = eventSource.GetType();
            do
            {
                var fields = tObj.GetFields(
                    System.Reflection.BindingFlags.Static |
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
                foreach (var field in
                    fields
                        .Where(f => f.Name == eventName || f.Name == "ValidatingEvent"))
                {
                    // Events is a non-public property, so it is read through reflection.
                    EventHandlerList events = ((EventHandlerList)
                        eventSource.GetType().GetProperty("Events",
                        System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.FlattenHierarchy)
                        .GetValue(eventSource, null));

                    Delegate dele = events[field.GetValue(eventSource)];
                    if (dele != null)
                    {
                        Delegate[] invk_lst = dele.GetInvocationList();
                        for (int i = 0; i < invk_lst.Length; i++)
                        {
                            Delegate del = invk_lst[i];
                            object[] paramsx = new object[] { eventSource, 
                                new CancelEventArgs() };
                            ((CancelEventArgs)paramsx[1]).Cancel = false;
                            del.DynamicInvoke(paramsx);
                            if (((CancelEventArgs)paramsx[1]).Cancel == true)
                            {
                                return false;
                            }
                        }
                    }
                }

                // Walks up the base types, because the field is declared on Control rather than on
                // derived control types.
                tObj = tObj.BaseType;
            } while (tObj != null);

            return true;
        }
    }
}

/*
 * Shared helpers. SnapUnit (12) is passed to Truncate in the question panel. RegisterDelegate
 * finds an event by name and binds to it a non-public instance method on the target, taken at its
 * base definition. Nothing happens if the event does not exist. FillColorBox paints a 32×7 strip
 * at y = 25 in the given colour directly onto the image and returns that same image.
 */
using System;
using System.Drawing.Design;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Drawing;

namespace FormBuilder
{
    internal abstract class Utils
    {
        public const int SnapUnit = 12;

        public static void RegisterDelegate(object eventOwner, object delegateOwner, string eventName, string methodName)
        {
            EventInfo eInfo = eventOwner.GetType().GetEvent(eventName);
            
            if (eInfo != null)
            {
                Type handlerType = eInfo.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;

                MethodInfo method = delegateOwner.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
                method = method.GetBaseDefinition();

                Delegate handler = Delegate.CreateDelegate(eInfo.EventHandlerType, delegateOwner, method);

                eInfo.AddEventHandler(eventOwner, handler);
            }
        }

        public static Image FillColorBox(Image image, Color color)
        {
            Graphics gfx = Graphics.FromImage(image);
            Rectangle box = new Rectangle(0, 25, 32, 7);
            SolidBrush brush = new SolidBrush(color);
            gfx.FillRectangle(brush, box);
            brush.Dispose();
            gfx.Dispose();
         
            return image;
        }
    }
}

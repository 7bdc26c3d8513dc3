// Stand-in for Microsoft.WindowsCE.Forms.InputPanel: this machine has no soft input panel, so it lists no input methods.
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        private readonly List<InputMethod> inputMethods = new List<InputMethod>();

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public IList<InputMethod> InputMethods
        {
            get { return inputMethods.AsReadOnly(); }
        }

        public InputMethod CurrentInputMethod { get; set; }
    }

    public class InputMethod
    {
        public string Name { get; internal set; }
    }
}

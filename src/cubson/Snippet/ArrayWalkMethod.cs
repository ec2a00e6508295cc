using ZendeNo.ExtoolsD;

namespace cubson.Snippet
{
    // $xoops-arraywalk-method($objects, 'method')
    // 
    // ====>
    // 
    // foreach (array_keys($objects) as $key) {
    //     $objects[$key]->method();
    // }
    // 
    public class ArrayWalkMethod : AbstractSnippet
    {
        public ArrayWalkMethod()
            : base()
        {
        }

        protected override int getMinParams()
        {
            return 2;
        }

        protected override int getMaxParams()
        {
            return 2;
        }

        /// <summary>
        /// The first parameter is pasted in as written, as the array expression. Only the second is
        /// checked as a string.
        /// </summary>
        protected override string[] execute()
        {
            // params[1] is a method name. It must be string.
            string methodName = getString(mParams[1]);
            
            // check the validation of params[1].
            if (methodName != null)
            {
                return new string[] 
                {
                    "foreach (array_keys(" + mParams[0] + ") as $key) {",
                    "\t" + mParams[0] + "[$key]->" + methodName + "();",
                    "}",
                };
            }

            // Returns null when the second parameter is not a string, so no code is emitted.
            return null;
        }
    }
}

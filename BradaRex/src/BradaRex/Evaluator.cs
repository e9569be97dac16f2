/*
 * Evaluates a text expression at run time by passing it to the eval function of a one-method
 * JScript class. That class is compiled into memory once, by the static constructor, and each call
 * then invokes its method by reflection on the one cached instance.
 */
using System;
using System.CodeDom.Compiler;

namespace BradaRex
{
    public static class Evaluator
    {
        private static Type _type;
        private static object _evaluator;

        /// <summary>
        /// An error thrown by the evaluated code comes back as the text of its message, not as an
        /// exception, so the returned object may be a result or an error message.
        /// </summary>
        public static object Evaluate( string statement )
        {
            try
            {
                return _type.InvokeMember( "Evaluate",
                    System.Reflection.BindingFlags.InvokeMethod, null, _evaluator, new object[] { statement } );
            }
            catch( System.Reflection.TargetInvocationException excep )
            {
                // A wrapper with no inner exception falls through to the generic message below.
                if( excep.InnerException != null )
                    return excep.InnerException.Message;
            }

            return "Evaluation failure, unknown internal error.";
        }

        static Evaluator()
        {
            initEvaluator();
        }

        private static void initEvaluator()
        {
            CodeDomProvider provider = CodeDomProvider.CreateProvider( "JScript" );

            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateInMemory = true;
            CompilerResults result = provider.CompileAssemblyFromSource( parameters, new string[]{
                // allow eval method and evaluate expression
                "class Evaluator{ public function Evaluate(s : String) : String { return eval(s); } }" } );

            // The name looked up here must match the class name in the compiled source string.
            _type = result.CompiledAssembly.GetType( "Evaluator" );
            _evaluator = Activator.CreateInstance( _type );
        }
    }

}

/*
 * Reads a finite state machine from an XML file in one forward pass and then links it together.
 * Parse validates the path, resets all per-call state, collects FiniteStateMachine, State,
 * FinalState and Transition elements in document order, closes the reader, and only then builds
 * the machine. Transitions are buffered with the names of their owner and target states, because a
 * target may be declared after the transition that names it. buildFSM resolves those names once
 * every state is known. Errors found while reading carry the reader's line and column.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BradaRex.FiniteStateMachine.Parser
{
    /// <summary>
    /// For simplify code.
    /// </summary>
    struct TempTransition<T>
    {
        /// <summary>
        /// Name of the state that was current when the transition was read; buildFSM matches it
        /// against state names.
        /// </summary>
        public string Owner;
        public T Token;
        public string Target;
        public string Remark;

        public TempTransition( string owner, T token, string target, string remark )
        {
            this.Owner = owner;
            this.Token = token;
            this.Target = target;
            this.Remark = remark;
        }
    }

    public sealed class XMLParser<T> : IParser<T>
    {
        #region field

        private XmlTextReader _xml;

        /// <summary>
        /// The most recently read State or FinalState element; each following Transition belongs to
        /// it, whatever the element nesting.
        /// </summary>
        private State<T> _state;

        private Dictionary<string, State<T>> _states;

        private List<TempTransition<T>> _temp;

        private string _type;

        private string _start;
        #endregion

        #region IParser<T> Members

        public FiniteStateMachine<T> Parse( string file )
        {
            checkFile( file );
            initParser( file );

            // The file is closed once read, also when it is refused.
            try
            {
                parseXML();
            }
            finally
            {
                _xml.Close();
            }

            return buildFSM();
        }

        #endregion
        
        private void checkFile( string file )
        {
            if( file == null || file == string.Empty ) throw new ArgumentNullException( "File should not be null or empty string." );
            if( !System.IO.File.Exists( file ) ) throw new System.IO.IOException( file + " not exist." );

            // A reader left open by an earlier call is closed before a new one replaces it.
            if( _xml != null && _xml.ReadState != ReadState.Closed ) _xml.Close();
        }

        private void initParser( string file )
        {
            _xml = new XmlTextReader( file );
            // With no resolver, external resources referenced by the file, such as DTDs, are not
            // fetched.
            _xml.XmlResolver = null;

            _type = null;
            _start = null;
            _state = null;
            // Per-call state is reset, so one parser instance can parse several files in turn.
            _states = new Dictionary<string, State<T>>();
            _temp = new List<TempTransition<T>>();
        }

        private void parseXML()
        {
            while( _xml.Read() )
            {
                // Only elements are tags; the XML declaration also has attributes.
                if( _xml.NodeType == XmlNodeType.Element )
                {
                    switch( _xml.Name )
                    {
                        case "FiniteStateMachine":
                            // Only one FiniteStateMachine element is accepted per file.
                            if( _type != null || _start != null ) throw XMLExceptionCreator( "Duplicated difinition of FSM" );
                            _type = parseFSMtype();
                            _start = parseFSMstart();
                            break;

                        case "State":
                        case "FinalState":
                            _state = parseState();
                            if( _states.ContainsKey( _state.Name ) )
                                throw XMLExceptionCreator( "Duplicated state: " + _state.Name );
                            _states.Add( _state.Name, _state );
                            break;

                        case "Transition":
                            // A Transition that comes before any State or FinalState has no owner
                            // and is refused.
                            if( _state == null ) throw XMLExceptionCreator( "Unexpected transition" );
                            _temp.Add( parseTransition() );
                            break;

                        default:
                            // Every element name, the root included, must be one of the four cases
                            // above.
                            throw XMLExceptionCreator( "Unknown tag: " + _xml.Name );
                    }
                }
            }
        }

        private string parseFSMtype()
        {
            string type = _xml.GetAttribute( "type" );
            if( type == null || type == string.Empty ) throw XMLExceptionCreator( "FSM type not defined" );
            // The type attribute must spell T's full name exactly, for example System.Char when T
            // is char.
            if( type != typeof(T).ToString() )
                throw XMLExceptionCreator( "FSM type not matched, T is " + typeof( T ).ToString() + " but type is " + type );

            return type;
        }

        private string parseFSMstart()
        {
            string start = _xml.GetAttribute( "start" );
            if( start == null || start == string.Empty ) throw XMLExceptionCreator( "FSM start not defined" );
            
            return start;
        }

        private State<T> parseState()
        {
            string name = _xml.GetAttribute( "name" );
            if( name == null || name == string.Empty ) throw XMLExceptionCreator( "State name not defined" );
            
            string remark = _xml.GetAttribute( "remark" );

            if( _xml.Name == "FinalState" )
                return new FinalState<T>( name, remark );
            else
                return new State<T>( name, remark );
        }

        private TempTransition<T> parseTransition()
        {
            T token = default(T);
            try
            {
                // A missing token attribute gives null here; for a value type T the conversion
                // then throws InvalidCastException, reported by the general catch. A text such as
                // "ab" for T char throws FormatException.
                token = (T)Convert.ChangeType( _xml.GetAttribute( "token" ), typeof( T ) );
            }
            catch( FormatException excep ) {
                throw XMLExceptionCreator( "Token conversion failed", excep );
            }
            catch( Exception excep ) {
                throw XMLExceptionCreator( "Unknown token error, see also inner exception", excep );
            }
            
            // This can only be true when T is a reference type such as string and the attribute is
            // absent.
            if( token == null ) throw XMLExceptionCreator( "Invalid token" );
                
            string target = _xml.GetAttribute( "target" );
            if( target == null || target == string.Empty ) throw XMLExceptionCreator( "Invalid target" );
                
            string remark = _xml.GetAttribute( "remark" );

            return new TempTransition<T>( _state.Name, token, target, remark );
        }


        private FiniteStateMachine<T> buildFSM()
        {
            State<T> startState;
            // The start state is looked up after reading, so it may be declared anywhere in the
            // file.
            if( !_states.TryGetValue( _start, out startState ) )
                throw new XmlException( "Initial state " + _start + " is not exist." );

            FiniteStateMachine<T> fsm = new FiniteStateMachine<T>( startState );
            // Each state takes, in document order, every buffered transition whose owner is its
            // name; every target must name a declared state.
            foreach( State<T> state in _states.Values )
            {
                foreach( TempTransition<T> temp in _temp )
                {
                    if( temp.Owner == state.Name )
                    {
                        if( !_states.ContainsKey( temp.Target ) ) 
                            throw new XmlException( "Target state " + temp.Target + " is not exist." );

                        // Targets are the State objects from the dictionary, so a transition
                        // points at the same instance that the machine holds.
                        state.AddTransition( new Transition<T>( temp.Token, _states[temp.Target], temp.Remark ) );
                    }
                }
                fsm.Add( state );
            }

            return fsm;
        }

        private XmlException XMLExceptionCreator( string msg, Exception inner = null )
        {
            return new XmlException( msg + " @" + _xml.LineNumber + ":" + _xml.LinePosition, inner );
        }
    }

}

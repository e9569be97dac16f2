namespace BradaRex.WebConfigurator
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Net;
	using System.Reflection;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;
	using System.Web;

	/// <summary>
	/// Class implements WebConfigurator.
	/// </summary>
	public class WebConfigurator
	{
		#region Const value

		private const string DEF_NAME = "Default";
		private const int DEF_PORT = 80;
		private const string DEF_CSS = ".command{background-color:#DDF;border:4px solid #FFF;border-radius:8px;margin:8px}.empty{color:#414;font-style:italic;text-align:center}.empty:hover{background-color:#FFF}.even{background-color:#EEF}.header:hover{background-color:#FFF}.odd{background-color:#FFF}.required{color:#727;font-weight:700}.title{background-color:#226;color:#FFF;min-width:200px}.title:hover{background-color:#226}a{color:#65C;text-decoration:none}a:hover{text-decoration:underline}body{font-family:Tahoma;font-size:100%}div{border:4px solid #FFF;float:left}footer{clear:left;color:#99C;font-size:.75rem;text-align:center;line-height:200%}nav{background-color:#DDF;border:4px solid #FFF;border-radius:8px;clear:left;cursor:default}nav p{margin-left:14px;margin-right:14px}table{border:4px solid #226;border-collapse:separate;border-radius:4px;border-spacing:0;cursor:default}td{padding:5px}th{padding:5px;min-width:60px}tr:hover{background-color:#CCE}";
		private const string HTML_HEAD = "<!DOCTYPE html><html><head><link rel='stylesheet' type='text/css' href='@CSS' media='all'><meta charset='utf-8' /><title>$title</title></head><body>";
		private const string ADMIN_ID = "ee11cbb19052e40b07aac0ca060c23ee";
		private const string ADMIN_PWD = "ee11cbb19052e40b07aac0ca060c23ee";

		#endregion Const value

		#region Event Handler

		private ConfigUpdatedHandler configUpdated;

		/// <summary>
		/// Notify configuration is updated by request.
		/// </summary>
		public event ConfigUpdatedHandler ConfigUpdated
		{
			add { configUpdated += value; }
			remove { configUpdated -= value; }
		}

		/// <summary>
		/// Handless the <cref>ConfigUpdated</cref> event.
		/// </summary>
		/// <param name="path">Updated config path.</param>
		/// <param name="type">Type of updated config value.</param>
		/// <param name="value">New config value.</param>
		protected void OnConfigUpdated(string path, Type type, object value)
		{
			if (configUpdated != null)
			{
				ThreadPool.QueueUserWorkItem(doConfigUpdated, new object[] { path, type, value });
			}
		}

		/// <summary>
		/// Invokes event handler.
		/// </summary>
		/// <param name="state">Event arguments.</param>
		private void doConfigUpdated(object state)
		{
			var e = state as object[];
			configUpdated(e[0] as string, e[1] as Type, e[2]);
		}

		private CommandRequestHandler commandRequest;

		/// <summary>
		/// Notify a command is requested.
		/// </summary>
		public event CommandRequestHandler CommandRequest
		{
			add { commandRequest += value; }
			remove { commandRequest -= value; }
		}

		/// <summary>
		/// Handles the <cref>CommandRequest</cref> event.
		/// </summary>
		/// <param name="command">Command name.</param>
		/// <param name="args">Arguments of command.</param>
		/// <param name="result">The result of command execution.</param>
		protected void OnCommandRequest(string command, string[] args, ref string result)
		{
			if (commandRequest == null)
			{
				return;
			}

			var cmd = _commands[command];
			if (cmd.ShowResult || cmd.WaitForReturn)
			{
				commandRequest(command, args, ref result);
			}
			else
			{
				ThreadPool.QueueUserWorkItem(doCommandRequest, new object[] { command, args });
			}
		}

		/// <summary>
		/// Invokes event handler.
		/// </summary>
		/// <param name="state">Event arguments.</param>
		private void doCommandRequest(object state)
		{
			var e = state as object[];
			var result = string.Empty;
			commandRequest(e[0] as string, e[1] as string[], ref result);
		}

		#endregion Event Handler

		#region Public Properties

		private readonly string HTML_FOOT = "<footer><p>$copyright, powered by <a href='http://sample-studio.example' target=_blank>Sample Studio</a></p></footer></body></html>";

		/// <summary>
		/// Get and set copy right text.
		/// </summary>
		public string Copyright
		{
			get { return _copyright; }
			set { _copyright = value; }
		}

		private string _copyright = "Sample Studio (&#x0254;) " + DateTime.Now.Year;

		/// <summary>
		/// Get and set the icon of website.
		/// </summary>
		public Icon Icon { get; set; }

		/// <summary>
		/// Get the listening port of this WebConfigurator. (Default is 80)
		/// </summary>
		public int ListeningPort { get; private set; }

		/// <summary>
		/// Get and set the definition of stylesheet.
		/// </summary>
		public string Stylesheet
		{
			get { return _stylesheet; }
			set
			{
				if (value == null)
				{
					_stylesheet = DEF_CSS;
					return;
				}

				_stylesheet = value;
			}
		}

		private string _stylesheet = DEF_CSS;

		/// <summary>
		/// Get and set the stylesheet file.
		/// </summary>
		public string StylesheetFile
		{
			get { return _stylesheetFile; }
			set { _stylesheetFile = value; loadStylesheet(); }
		}
		private string _stylesheetFile;

		private void loadStylesheet()
		{
			try
			{
				var style = File.ReadAllText(_stylesheetFile);
				if (style != null && style.Length > 0)
				{
					_stylesheet = style;
				}
			}
			catch { }
		}

		#endregion Public Properties

		#region Public Method

		private UniqueItemCollection<object> _objects = new UniqueItemCollection<object>();
		private UniqueItemCollection<CommandData> _commands = new UniqueItemCollection<CommandData>();
		private NameCollection _filters = new NameCollection();

		/// <summary>
		/// Create an URL service which serves http on specified port. (Default is 80)
		/// </summary>
		/// <param name="serviceName">Service name.</param>
		/// <param name="port">Listening port.</param>
		public WebConfigurator(string serviceName = DEF_NAME, int port = DEF_PORT)
		{
			// Check if operating system support this program or not.
			if (!HttpListener.IsSupported)
			{
				throw new NotSupportedException("This operating system does not support WebConfigurator. The minimum requirement is Windows XP SP3");
			}

			// Create URL service.
			if (serviceName == null || serviceName.Length == 0)
			{
				serviceName = DEF_NAME;
			}
			if (port <= 0 || port > 65535)
			{
				port = DEF_PORT;
			}
			_service = new HttpListener();
			_service.Prefixes.Add("http://*:" + port + "/");
			_service.Realm = serviceName;
			_service.AuthenticationSchemes = AuthenticationSchemes.Basic;
			ListeningPort = port;
		}

		/// <summary>
		/// Start WebConfigurator.
		/// </summary>
		/// <returns>True if success.</returns>
		public bool Start()
		{
			lock (_service)
			{
				// WebConfigurator is already running or is creashed?
				if (_service == null || _isRunning || _service.IsListening)
				{
					return false;
				}

				_isRunning = true;
				_service.Start();
				_thread = new Thread(serve);
				_thread.IsBackground = true;
				_thread.Start();
				return true;
			}
		}

		private HttpListener _service;
		private bool _isRunning;
		private Thread _thread;

		/// <summary>
		/// Stop WebConfigurator.
		/// </summary>
		/// <returns>True if success.</returns>
		public bool Stop()
		{
			// WebConfigurator is not running or is crashed?
			if (_service == null || !_isRunning || !_service.IsListening)
			{
				return false;
			}

			_isRunning = false;
			_service.Stop();
			return true;
		}

		/// <summary>
		/// Get the objects that are accessible through this WebConfigurator.
		/// </summary>
		public UniqueItemCollection<object> Objects
		{
			get { return _objects; }
		}

		/// <summary>
		/// Get the commands that are callable through this WebConfigurator.
		/// </summary>
		public UniqueItemCollection<CommandData> Commands
		{
			get { return _commands; }
		}

		/// <summary>
		/// Get the member names that are hidden from the pages.
		/// </summary>
		public NameCollection Filters
		{
			get { return _filters; }
		}

		/// <summary>
		/// Processes one client's request.
		/// </summary>
		/// <param name="threadInfo">HttpListenerContext</param>
		private void process(object threadInfo)
		{
			var ctxt = threadInfo as HttpListenerContext;

			// There is no valid account? A malformed Authorization header leaves no User at all.
			if (ctxt.User == null || !checkAuthentication(ctxt.User.Identity as HttpListenerBasicIdentity))
			{
				response(ctxt.Response, HttpStatusCode.Unauthorized, "<p>Authentication Required.</p>");
				return;
			}

			// Get requested URL.
			var url = HttpUtility.UrlDecode(ctxt.Request.Url.AbsolutePath).TrimStart(new char[] { '/' });

			// Return response according to requested URL.
			switch (url)
			{
				case "":
					displayHome(ctxt.Response);
					return;
				case "favicon.ico":
					responseFavicon(ctxt.Response);
					return;
				case "@CSS":
					ctxt.Response.ContentType = "text/css";
					response(ctxt.Response, _stylesheet);
					return;
				case "@RELOAD_CSS":
					loadStylesheet();
					redirection(ctxt.Response, string.Empty);
					return;
				case "@CMD":
					prepareCommand(ctxt.Request.QueryString["command"], ctxt.Response);
					return;
				case "@EXEC_CMD":
					executeCommand(ctxt.Request.QueryString, ctxt.Response);
					return;
				default:
					if (ctxt.Request.QueryString.Count == 0)
					{
						displayObject(url, ctxt.Response);
						return;
					}
					break;
			}

			// Update QueryString to property.
			updateProperty(url, ctxt.Request.QueryString, ctxt.Response);
		}

		/// <summary>
		/// Make response with specified result. (Stylesheet)
		/// </summary>
		/// <param name="r">Response from client request.</param>
		/// <param name="document">The content of response.</param>
		private void response(HttpListenerResponse r, string document)
		{
			using (var sw = new StreamWriter(r.OutputStream))
			{
				sw.WriteLine(document);
				sw.Close();
			}

			r.Close();
		}

		/// <summary>
		/// Make response with specified result. (Style)
		/// </summary>
		/// <param name="r">Response from client request.</param>
		/// <param name="status">Status code.</param>
		/// <param name="document">The content of response.</param>
		private void response(HttpListenerResponse r, HttpStatusCode status, string document)
		{
			using (var sw = new StreamWriter(r.OutputStream))
			{
				r.StatusCode = (int)status;
				sw.WriteLine(HTML_HEAD.Replace("$title", _service.Realm));
				sw.WriteLine(document);
				sw.WriteLine(HTML_FOOT.Replace("$copyright", _copyright));
				sw.Close();
			}

			r.Close();
		}

		/// <summary>
		/// Make a response of favicon.
		/// </summary>
		/// <param name="r">Client request.</param>
		private void responseFavicon(HttpListenerResponse r)
		{
			if (Icon == null)
			{
				responseNotFound(r, "No icon.");
				return;
			}

			using (var ms = new MemoryStream())
			{
				Icon.Save(ms);
				ms.WriteTo(r.OutputStream);
			}
			r.Close();
		}

		/// <summary>
		/// Make a redirection. (That 'GET' method)
		/// </summary>
		/// <param name="r">Client request.</param>
		/// <param name="url">Redirection url.</param>
		private void redirection(HttpListenerResponse r, string url)
		{
			response(r, HttpStatusCode.OK, "<script type='text/javascript'>window.location.href='/" + HttpUtility.JavaScriptStringEncode(url) + "'</script>");
		}

		/// <summary>
		/// Make a response with 'Not Found' error.
		/// </summary>
		/// <param name="r">Client request.</param>
		/// <param name="comment">Error comment in response.</param>
		private void responseNotFound(HttpListenerResponse r, string comment)
		{
			response(r, HttpStatusCode.NotFound, comment);
		}

		/// <summary>
		/// Make a response with error message of "Object is not found".
		/// </summary>
		/// <param name="r">Client request.</param>
		/// <param name="name">Object name.</param>
		private void responseObjectNotFound(HttpListenerResponse r, string name)
		{
			response(r, HttpStatusCode.OK, "<p>Object <b>" + HttpUtility.HtmlEncode(name) + "</b> is not found, not accessible, or is a primitive type. "
					+ "<br /><a href=/>Return home</a> or "
					+ "<a href='javascript:history.go(-1);'>Return to previous screen</a>.</p>");
		}

		/// <summary>
		/// Output home pages.
		/// </summary>
		/// <param name="r">Client request.</param>
		private void displayHome(HttpListenerResponse r)
		{
			using (var sw = new StreamWriter(r.OutputStream))
			{
				sw.WriteLine(HTML_HEAD.Replace("$title", _service.Realm));
				sw.WriteLine(buildNavigator(null));
				sw.WriteLine("<div><table><tr><th class=title>Objects</th></tr>");
				if (_objects.Count == 0)
				{
					sw.WriteLine("<tr><td class=empty>No Object</td></tr>");
				}
				else
				{
					foreach (var item in _objects)
					{
						sw.WriteLine("<tr><td><a href='" + item.Key + "'>" + item.Key + "</a></td></tr>");
					}
				}

				sw.WriteLine("</table></div>");

				sw.WriteLine("<div><table><tr><th class=title>Commands</th></tr>");
				if (_commands.Count == 0)
				{
					sw.WriteLine("<tr><td class=empty>No Command</td></tr>");
				}
				else
				{
					foreach (var item in _commands)
					{
						sw.WriteLine("<tr><td title=\"" + item.Value.Description + "\"><a href='@CMD?command=" + item.Key + "'>" + item.Key + "</a></td></tr>");
					}
				}

				sw.WriteLine("</table></div>");

				sw.WriteLine("<div><table><tr><th class=title>Built-in</th></tr>" +
						"<tr><td><a href='@RELOAD_CSS'>Reload Stylesheet</a></td></tr>" +
						"</table></div>");

				sw.WriteLine(HTML_FOOT.Replace("$copyright", _copyright));
			}
		}

		/// <summary>
		/// Output page of specified object.
		/// </summary>
		/// <param name="path">Object path string.</param>
		/// <param name="r">Client request.</param>
		private void displayObject(string path, HttpListenerResponse r)
		{
			var obj = getObjectFromPath(path);

			// Object is not found?
			if (obj == null)
			{
				responseObjectNotFound(r, path);
				return;
			}

			// This object is a primitive type?
			var type = obj.GetType();
			if (type.IsEnum || type.IsPrimitive || type == typeof(string))
			{
				responseObjectNotFound(r, path);
				return;
			}

			using (var sw = new StreamWriter(r.OutputStream))
			{
				sw.WriteLine(HTML_HEAD.Replace("$title", _service.Realm));
				sw.WriteLine(buildNavigator(path));
				sw.WriteLine("<div><table><tr><th class=title>Type (Value)</th></tr><tr><td>" + obj.ToString() + "</td></tr></table></div>");

				// This object is IEnumerable?
				if (obj.GetType().GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
				{
					sw.WriteLine("<div><table><tr><th class=title colspan=3>IEnumerable (Array)</th></tr>"
							+ "<tr class=header><th>Index</th><th>Type</th><th>Value</th></tr>");

					int i = 0;
					foreach (var elem in obj as System.Collections.IEnumerable)
					{
						if (elem == null)
						{
							sw.WriteLine("<tr class=" + evenOrOdd(i) + "><td>" + i++
									+ "</td><td>" + getType(null) + "</td><td>null</td></tr>");
						}
						else if (elem.GetType().IsPrimitive || elem.GetType() == typeof(string))
						{
							sw.WriteLine("<tr class=" + evenOrOdd(i) + "><td>" + i++
									+ "</td><td>" + getType(elem.GetType())
									+ "</td><td>'" + elem.ToString() + "'</td></tr>");
						}
						else
						{
							sw.WriteLine("<tr class=" + evenOrOdd(i) + "><td>" + i
									+ "</td><td>" + getType(elem.GetType())
									+ "</td><td><a href='" + HttpUtility.HtmlEncode(path) + "[" + i++ + "]'>Enter Property Element</a></td></tr>");
						}
					}

					// IEnumerable is empty or not?
					if (i > 0)
					{
						sw.WriteLine("</table></div>");
					}
					else
					{
						sw.WriteLine("<tr><td class=empty colspan=3>No element</td></tr></table></div>");
					}
				}

				writeMembers(obj, path, sw);

				sw.WriteLine(HTML_FOOT.Replace("$copyright", _copyright));
			}
		}

		/// <summary>
		/// Output command execution result.
		/// </summary>
		/// <param name="r">Client request.</param>
		/// <param name="cmd">Called command name.</param>
		/// <param name="args">Parameters of command.</param>
		/// <param name="result">The result of command execution.</param>
		private void displayResult(HttpListenerResponse r, string cmd, string[] args, string result)
		{
			using (var sw = new StreamWriter(r.OutputStream))
			{
				sw.WriteLine(HTML_HEAD.Replace("$title", _service.Realm));

				// Display calling string of command.
				sw.WriteLine("<p>The following command was executed.</p>"
						+ "<p class=command>" + buildCommandCallingString(cmd, args) + "</p>");

				// Display result of command.
				var command = _commands[cmd];
				if (command.ShowResult)
				{
					sw.WriteLine("<p>And the following message is the result of this execution.</p>"
							+ "<p class=command>" + result.Replace("\n", "<br />") + "</p>");
				}
				else
				{
					sw.WriteLine("<p>The command was requested to execute, no result.<p>");
				}

				sw.WriteLine("<p><a href=/>Done</a></p>");
				sw.WriteLine(HTML_FOOT.Replace("$copyright", _copyright));
			}
		}

		/// <summary>
		/// Set objct's property by <cref>NameValueCollection</cref>.
		/// </summary>
		/// <param name="path">Object path string.</param>
		/// <param name="query">All values that need to update.</param>
		/// <param name="r">Client request.</param>
		private void updateProperty(string path, NameValueCollection query, HttpListenerResponse r)
		{
			var obj = getObjectFromPath(path);

			// Object is not found?
			if (obj == null)
			{
				responseObjectNotFound(r, path);
				return;
			}

			for (int i = 0; i < query.Count; i++)
			{
				if (!setProperty(obj, query.Keys[i], query[i]))
				{
					response(r, HttpStatusCode.OK, "<p>Can not set property <b>" + HttpUtility.HtmlEncode(query.Keys[i]) + "</b> to <b>\"" + HttpUtility.HtmlEncode(query[i]) + "\"</b>. "
							+ "<br><a href='javascript:history.go(-1);'>Return to previous screen</a>.</p>");
					return;
				}

				OnConfigUpdated(path + "." + query.Keys[i], query[i].GetType(), query[i]);
			}

			redirection(r, path);
		}

		/// <summary>
		/// Prepair calling string of command.
		/// </summary>
		/// <param name="command">Command name.</param>
		/// <param name="r">Client request.</param>
		private void prepareCommand(string command, HttpListenerResponse r)
		{
			// Command name is empty or is a invalid command.
			if (command == null || command.Length == 0 || _commands[command] == null)
			{
				response(r, "<p>Unknown or invalid command <b>\"" + HttpUtility.HtmlEncode(command ?? "NULL") + "\"</b>. "
						+ "<br><a href='javascript:history.go(-1);'>Return to previous screen</a>.</p>");
				return;
			}

			var cmd = _commands[command];
			if (cmd.ParameterNames == null || cmd.ParameterNames.Length == 0)
			{
				redirection(r, "@EXEC_CMD?command=" + command);
				return;
			}

			using (var sw = new StreamWriter(r.OutputStream))
			{
				var js = new StringBuilder("<script type='text/javascript'>"
						+ "function checked(){"
						+ "var f=document.forms['para'];");
				sw.WriteLine(HTML_HEAD.Replace("$title", _service.Realm));
				sw.WriteLine("<p>Before executing the <b>" + command + "</b> command, please provides the following parameters. (* is required field)</p>");
				sw.WriteLine("<form id=para method=get action=@EXEC_CMD>"
						+ "<table><tr><th class=title colspan=2>Parameters</th></tr>");

				int index = 0;
				foreach (var name in cmd.ParameterNames)
				{
					if (cmd.RequiredParameters < 0 || index < cmd.RequiredParameters)
					{
						sw.WriteLine("<tr><td class=required>" + name + " * </td><td><input type=text name='" + name + "' /></td></tr>");
						js.AppendLine("if(f['" + name + "'].value == ''){alert('" + name + " is required field!'); f['" + name + "'].focus(); return false;}");
					}
					else
					{
						sw.WriteLine("<tr><td>" + name + "</td><td><input type=text name='" + name + "' /></td></tr>");
					}

					index++;
				}

				js.AppendLine("return true;}</script>");
				sw.WriteLine("<tr><td colspan=2><input type=hidden name=command value='" + command + "'><a href=# onclick=\"if (checked()){document.getElementById('para').submit();}\">Execute</a></td></tr>"
						+ "</table></form>");
				sw.WriteLine(js.ToString());
				sw.WriteLine(HTML_FOOT.Replace("$copyright", _copyright));
			}
		}

		/// <summary>
		/// Execute specified command.
		/// </summary>
		/// <param name="query">All arguments that has specified to command.</param>
		/// <param name="r">Client request.</param>
		private void executeCommand(NameValueCollection query, HttpListenerResponse r)
		{
			var cmd = query["command"];

			// Argument 'command' is empty or is a invalid command.
			if (cmd == null || cmd.Length == 0 || _commands[cmd] == null)
			{
				response(r, "<p>Unknown or invalid command <b>\"" + HttpUtility.HtmlEncode(cmd ?? "NULL") + "\"</b>. "
						+ "<br><a href='javascript:history.go(-1);'>Return to previous screen</a>.</p>");
				return;
			}

			// Arrange method arguments into an array.
			var result = string.Empty;
			var strs = from string c in query where (c != "command") select query[c];
			var strArray = strs.ToArray();

			// Invokes event handler.
			OnCommandRequest(cmd, strArray, ref result);

			// Display the result of command.
			displayResult(r, cmd, strArray, result);
		}

		/// <summary>
		/// Write object's members.
		/// </summary>
		/// <param name="obj">Object to write.</param>
		/// <param name="path">Navigation path to this object.</param>
		/// <param name="sw">StreamWriter.</param>
		private void writeMembers(object obj, string path, StreamWriter sw)
		{
			sw.WriteLine("<div><table><tr><th class=title colspan=3>Fields</th></tr>"
					+ "<tr class=header><th>Name</th><th>Type</th><th>Value</th></tr>");

			// This object has any field?
			if (obj.GetType().GetFields().Length == 0)
			{
				sw.WriteLine("<tr><td class=empty colspan=3>No public field</td></tr></table></div>");
			}
			else
			{
				foreach (var field in obj.GetType().GetFields().OrderBy(f => f.Name))
				{
					writeFields(field, obj, path, sw);
				}

				sw.WriteLine("</table></div>");
			}

			sw.WriteLine("<div><table><tr><th class=title colspan=3>Properties</th></tr>"
					+ "<tr class=header><th>Name</th><th>Type</th><th>Value</th></tr>");

			// This object has any property?
			if (obj.GetType().GetProperties().Length == 0)
			{
				sw.WriteLine("<tr><td class=empty colspan=3>No public property</td></tr></table></div>");
			}
			else
			{
				foreach (var property in obj.GetType().GetProperties().OrderBy(p => p.Name))
				{
					writeProperties(property, obj, path, sw);
				}

				sw.WriteLine("</table></div>");
			}
		}

		/// <summary>
		/// Write an object's property.
		/// </summary>
		/// <param name="property">Property data.</param>
		/// <param name="obj">Object that owns this property.</param>
		/// <param name="path">Navigation path to this object.</param>
		/// <param name="sw">StreamWriter.</param>
		private void writeProperties(PropertyInfo property, object obj, string path, StreamWriter sw)
		{
			if (property == null || !property.CanRead) return;
			if (_filters.Contains(property.Name)) return;

			sw.WriteLine("<tr><td>" + property.Name + "</td><td>" + getType(property.PropertyType) + "</td><td>");

			// Indexer?
			if (property.GetIndexParameters().Length > 0)
			{
				sw.WriteLine("<a href=\"javascript:var v=prompt('Setting index to ?'); if(v != null){location.href='" + path + "." + property.Name + "[' + v + ']';}\">Select Index</a>");
			}
			// Enable to set by enumeration?
			else if (property.PropertyType.IsEnum)
			{
				sw.WriteLine("<select onchange=\"javascript:location.href='" + path + "?" + property.Name + "=' + this.options[this.selectedIndex].value;\">");
				foreach (var item in property.PropertyType.GetEnumNames())
				{
					sw.WriteLine("<option" + (property.GetValue(obj, null).ToString() == item ? " selected" : "") + ">" + item + "</option>");
				}

				sw.WriteLine("</select>");
			}
			// Primitive type?
			else if (property.PropertyType.IsPrimitive || property.PropertyType == typeof(string))
			{
				if (property.CanWrite)
				{
					// The value goes into a script string inside an attribute, and into the page,
					// encoded for each.
					sw.WriteLine("<a href=\"javascript:var v=prompt('Setting " + property.Name + " to ?', '" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(property.GetValue(obj, null)))) + "'); if(v != null){location.href='" + path + "?" + property.Name + "=' + escape(v);}\">'" + HttpUtility.HtmlEncode(property.GetValue(obj, null)) + "'</a>");
				}
				else
				{
					sw.WriteLine("'" + HttpUtility.HtmlEncode(property.GetValue(obj, null)) + "'");
				}
			}
			// Array?
			else if (property.PropertyType.IsArray)
			{
				sw.WriteLine("<a href='" + path + "." + property.Name + "'>Expand Array</a>");
			}
			// Enable to expand as an array?
			else if (property.PropertyType.GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
			{
				sw.WriteLine("<a href='" + path + "." + property.Name + "'>Expand Enumerable</a>");
			}
			// Reference type.
			else
			{
				sw.WriteLine("<a href='" + path + "." + property.Name + "'>Enter Property</a>");
			}

			sw.WriteLine("</td></tr>");
		}

		/// <summary>
		/// Write an object's field.
		/// </summary>
		/// <param name="field">Field data.</param>
		/// <param name="obj">Object that owns this field.</param>
		/// <param name="path">Navigation path to this object.</param>
		/// <param name="sw">StreamWriter.</param>
		private void writeFields(FieldInfo field, object obj, string path, StreamWriter sw)
		{
			if (field == null) return;
			if (_filters.Contains(field.Name)) return;

			sw.WriteLine("<tr><td>" + field.Name + "</td><td>" + getType(field.FieldType) + "</td><td>");

			// Primitive type?
			if (field.FieldType.IsPrimitive || field.FieldType == typeof(string))
			{
				sw.WriteLine("<a href=\"javascript:var v=prompt('Setting " + field.Name + " to ?', '" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Convert.ToString(field.GetValue(obj)))) + "'); if(v != null){location.href='" + path + "?" + field.Name + "=' + escape(v);}\">'" + HttpUtility.HtmlEncode(field.GetValue(obj)) + "'</a>");
			}
			// Array?
			else if (field.FieldType.IsArray)
			{
				sw.WriteLine("<a href='" + path + "." + field.Name + "'>Expand Array</a>");
			}
			// Enable to expand as an array?
			else if (field.FieldType.GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
			{
				sw.WriteLine("<a href='" + path + "." + field.Name + "'>Expand Enumerable</a>");
			}
			// Reference type.
			else
			{
				sw.WriteLine("<a href='" + path + "." + field.Name + "'>Enter Property</a>");
			}

			sw.WriteLine("</td></tr>");
		}

		/// <summary>
		/// Build navigator of specified object path.
		/// </summary>
		/// <param name="path">Object path.</param>
		/// <returns>Navigator.</returns>
		private string buildNavigator(string path)
		{
			if (path == null || path == string.Empty)
			{
				return "<nav><p>[<b>Home</b>]</p></nav>";
			}

			var res = new StringBuilder("<nav><p>[<a href=/>Home</a>] ");
			var subPaths = path.Split(new char[] { '.' });
			var navigator = new StringBuilder();

			string name, index;
			bool hasIndex;
			for (int i = 0; i < (subPaths.Length - 1); i++)
			{
				if (i != 0) navigator.Append(".");
				hasIndex = getIndex(subPaths[i], out name, out index);
				navigator.Append(name);
				res.Append("<a href='" + HttpUtility.HtmlEncode(navigator.ToString()) + "'>" + HttpUtility.HtmlEncode(name) + "</a>");
				if (hasIndex)
				{
					navigator.Append("[" + index + "]");
					res.Append("<a href='" + HttpUtility.HtmlEncode(navigator.ToString()) + "'>[" + HttpUtility.HtmlEncode(index) + "]</a>.");
				}
				else
				{
					res.Append(".");
				}
			}

			hasIndex = getIndex(subPaths[subPaths.Length - 1], out name, out index);
			if (hasIndex)
			{
				if (subPaths.Length != 1) navigator.Append(".");
				navigator.Append(name);
				res.Append("<a href='" + HttpUtility.HtmlEncode(navigator.ToString()) + "'>" + HttpUtility.HtmlEncode(name) + "</a>");
				res.Append("<b>[" + HttpUtility.HtmlEncode(index) + "]</b></p></nav>");
			}
			else
			{
				res.Append("<b>" + HttpUtility.HtmlEncode(name) + "</b></p></nav>");
			}

			return res.ToString();
		}

		/// <summary>
		/// Build calling string of specified command and arguments.
		/// Optional parameters display as italic.
		/// </summary>
		/// <param name="cmd">Command name.</param>
		/// <param name="args">Arguments of calling.</param>
		/// <returns>calling string.</returns>
		private string buildCommandCallingString(string cmd, string[] args)
		{
			var command = _commands[cmd];

			// Command has any parameter?
			if (command.ParameterNames == null || command.ParameterNames.Length == 0
					|| args == null || args.Length == 0)
			{
				return cmd + "()";
			}

			var callingString = new StringBuilder(cmd + "(");
			for (int i = 0, end = Math.Min(command.ParameterNames.Length, args.Length); i < end; i++)
			{
				if (command.RequiredParameters < 0 || i < command.RequiredParameters)
				{
					callingString.AppendFormat("{0} = {1}, ", command.ParameterNames[i], HttpUtility.HtmlEncode(args[i]));
				}
				else
				{
					callingString.AppendFormat("<em>{0} = {1}</em>, ", command.ParameterNames[i], HttpUtility.HtmlEncode(args[i]));
				}
			}

			callingString.Remove(callingString.Length - 2, 2);
			callingString.Append(")");

			return callingString.ToString();
		}

		#endregion Public Method

		#region Helper methods

		/// <summary>
		/// Get index string from a object path item string.
		/// </summary>
		/// <param name="str">Object path item string.</param>
		/// <param name="name">Property name.</param>
		/// <param name="index">Indexer.</param>
		/// <returns>True if there is a indexer in property name.</returns>
		private bool getIndex(string str, out string name, out string index)
		{
			index = string.Empty;
			if (str.Contains('[') && str.EndsWith("]"))
			{
				var l = str.IndexOf('[');
				index = str.Substring(l + 1, str.Length - l - 2);
				name = str.Substring(0, l);
				return true;
			}

			name = str;
			return false;
		}

		/// <summary>
		/// Get type of specified type.
		/// </summary>
		/// <param name="type">Type to query.</param>
		/// <returns>Name of specified type.</returns>
		private string getType(Type type)
		{
			if (type == null) return "NULL";
			if (type.IsPrimitive || type == typeof(string)) return type.Name;
			if (type.IsArray) return "Array";
			if (type.IsEnum) return "Enum";
			if (type.IsValueType) return "Struct";
			return "Ref";
		}

		/// <summary>
		/// Get object by a object path.
		/// </summary>
		/// <param name="path">Object path.</param>
		/// <returns>Object that pointed by parameter path or null if not found.</returns>
		private object getObjectFromPath(string path)
		{
			// Split object path into item.
			var subPaths = path.Split(new char[] { '.' });
			string name, index;
			int result;
			var hasIndex = getIndex(subPaths[0], out name, out index);

			// Find global object that map to path.
			var obj = _objects[name];
			if (obj == null)
			{
				return null;// Global object is not found.
			}

			// Get element from collection object with index.
			if (hasIndex)
			{
				if (!int.TryParse(index, out result))
				{
					return null;
				}

				try
				{
					var arr = ((IEnumerable<object>)obj).ToArray();
					obj = arr.GetValue(result);
				}
				catch
				{
					return null;
				}
			}

			// Entry sub object and find object that map to path.
			for (int i = 1; i < subPaths.Length; i++)
			{
				hasIndex = getIndex(subPaths[i], out name, out index);
				// A null on the way is not found, as any other missing object.
				if (obj == null)
				{
					return null;
				}
				var type = obj.GetType();
				var property = type.GetProperty(name);
				// A public field stands where no property has the name.
				var field = property == null ? type.GetField(name) : null;

				// Target property that has a reference type.
				if (property == null && field == null)
				{
					return null;
				}

				// Get target property.
				if (field != null || property.GetIndexParameters().Length == 0)
				{
					obj = field != null ? field.GetValue(obj) : property.GetValue(obj, null);

					// Get elementt from target property with index.
					if (hasIndex && int.TryParse(index, out result))
					{
						try
						{
							var arr = ((IEnumerable<object>)obj).ToArray();
							obj = arr.GetValue(result);
						}
						catch
						{
							return null;
						}
					}
					else
					{
						continue;
					}
				}
				else
				{
					try
					{
						obj = property.GetValue(obj, new object[] { index });
					}
					catch
					{
						if (int.TryParse(index, out result))
						{
							try
							{
								obj = property.GetValue(obj, new object[] { result });
							}
							catch
							{
								return null;
							}
						}
						else
						{
							return null;
						}
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Set property to specified value.
		/// </summary>
		/// <param name="obj">Object to set.</param>
		/// <param name="property">Property name.</param>
		/// <param name="value">New value.</param>
		/// <returns>True if success, otherwise false.</returns>
		private bool setProperty(object obj, string property, string value)
		{
			if (obj == null || property == null || property == string.Empty || value == null)
			{
				return false;
			}

			var prop = obj.GetType().GetProperty(property);
			// A public field stands where no property has the name.
			var field = prop == null ? obj.GetType().GetField(property) : null;
			// Property was not found?
			if (prop == null && field == null)
			{
				return false;
			}

			var type = prop != null ? prop.PropertyType : field.FieldType;
			// Try to set property return type is an array?
			if (type.IsArray)
			{
				return false;
			}

			// Try to change property.
			try
			{
				var converted = TypeDescriptor.GetConverter(type).ConvertFrom(value);
				if (prop != null)
				{
					prop.SetValue(obj, converted, null);
				}
				else
				{
					field.SetValue(obj, converted);
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check if user id or password is correct or not.
		/// </summary>
		/// <param name="data">HTTP authentication data.</param>
		/// <returns>True if correct.</returns>
		private bool checkAuthentication(HttpListenerBasicIdentity data)
		{
			return data != null
					&& md5(data.Name) == ADMIN_ID
					&& md5(data.Password) == ADMIN_PWD;
		}

		/// <summary>
		/// MD5 algorithm.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <returns>Result of MD5 algorithm.</returns>
		private string md5(string input)
		{
			if (input == null) return null;

			using (var md5 = new MD5CryptoServiceProvider())
			{
				return BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(input))).Replace("-", "").ToLower();
			}
		}

		/// <summary>
		/// Check if index is odd or not.
		/// </summary>
		/// <param name="i">Index.</param>
		/// <returns>Odd or even in string.</returns>
		private string evenOrOdd(int i)
		{
			if (i % 2 != 0) return "'odd'";
			return "'even'";
		}

		#endregion Helper methods

		/// <summary>
		/// Serve incoming session.
		/// </summary>
		private void serve()
		{
			try
			{
				while (_isRunning)
				{
					ThreadPool.QueueUserWorkItem(process, _service.GetContext());
				}
			}
			catch (HttpListenerException) { }
			// Mono reports a listener stopped while waiting as disposed.
			catch (ObjectDisposedException) { }
		}
	}
}

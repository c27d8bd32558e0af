/*
 * Test helpers that find the repository root, copy repository folders into throwaway temp
 * directories, fake an HttpContext for in-process engine calls, and host a site folder as its own
 * ASP.NET application. SiteHost.Start must run before Get, which pushes one synthetic request
 * through HttpRuntime and returns the rendered text.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FenleZa.Tests
{
	static class Repo
	{
		public static string Root
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!Directory.Exists(Path.Combine(dir, "FenleZaInclude"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				return dir;
			}
		}

		// A fresh temp folder holding a copy of the repository folder named, so tests never touch
		// the tracked files.
		public static string Copy(string repoFolder)
		{
			// The "N" format gives 32 hex digits without hyphens, so each call gets a distinct
			// folder.
			string target = Path.Combine(Path.GetTempPath(), "fenleza-" + Guid.NewGuid().ToString("N"));
			CopyDir(Path.Combine(Root, repoFolder), Path.Combine(target, repoFolder));
			return target;
		}

		public static void CopyDir(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			// Recurses depth-first, overwriting files already present.
			foreach (string dir in Directory.GetDirectories(from)) CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		// The engine reads the request URL and application state, as inside a request.
		public static void FakeRequest()
		{
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
		}
	}

	/// <summary>An ASP.NET application over a site folder, run in its own AppDomain.</summary>
	public class SiteHost : MarshalByRefObject
	{
		public static SiteHost Start(string siteDir)
		{
			string bin = Path.Combine(siteDir, "bin");
			// CreateApplicationHost loads SiteHost from the site's bin, so the test DLLs are
			// copied there first.
			Directory.CreateDirectory(bin);
			foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
				File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
			return (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", siteDir);
		}

		/// <summary>
		/// A null lease keeps the cross-domain proxy alive between requests.
		/// </summary>
		public override object InitializeLifetimeService() { return null; }

		/// <summary>Runs one request; a form body makes it a POST.</summary>
		public string Get(string page, string query = "", string form = null)
		{
			StringWriter output = new StringWriter();
			HttpRuntime.ProcessRequest(new Request(page, query, form, output));
			return output.ToString();
		}

		class Request : SimpleWorkerRequest
		{
			readonly string page;
			readonly byte[] body;

			public Request(string page, string query, string form, TextWriter output) : base(page, query, output)
			{
				this.page = page;
				// A null body marks a GET.
				body = form == null ? null : Encoding.UTF8.GetBytes(form);
			}

			public override string GetFilePath() { return "/" + page; }
			public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }
			public override byte[] GetPreloadedEntityBody() { return body; }
			public override bool IsEntireEntityBodyIsPreloaded() { return true; }

			public override string GetKnownRequestHeader(int index)
			{
				// The form content type lets Request.Form parse the body; the length counts UTF-8
				// bytes, so "a=é" sends 4.
				if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
				if (body != null && index == HeaderContentLength) return body.Length.ToString();
				return base.GetKnownRequestHeader(index);
			}
		}
	}
}

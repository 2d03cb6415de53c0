// Stand-in for the sign-in/score platform and the speech-scoring service, on 127.0.0.1 only.
// dotnet WebServices.dll [--platform 18080] [--speech 18081] [--users PATH] [--log PATH]
// (defaults: users.txt beside the dll, uploads.log in the current directory).
// Platform: POST /userLogin.html checks uName/uPwd against the users file and answers the user
// record (Test1's fields) or an error; POST /uploadRecordFile.html appends the form to the log.
// Speech: one WebSocket request per connection in XunFeiOperationTool's wire format (a JSON text
// header {"type","text"}, 16 kHz 16-bit mono PCM in binary frames, a text frame "end"); the
// answer is computed from the audio: the share of voiced 20 ms frames.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;

/// <summary>
/// Runs the platform and speech stand-ins until the process is stopped.
/// </summary>
public static class Program
{
    /// <summary>A 20 ms frame is voiced when its RMS exceeds this share of full scale.</summary>
    private const double VoicedRms = 0.02;
    private const int FrameSamples = 320;
    private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>
    /// Parses the options, binds both listeners and serves them.
    /// </summary>
    public static void Main(string[] args)
    {
        Dictionary<string, string> options = new Dictionary<string, string>
        {
            ["--platform"] = "18080",
            ["--speech"] = "18081",
            ["--users"] = Path.Combine(AppContext.BaseDirectory, "users.txt"),
            ["--log"] = "uploads.log",
        };
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            options[args[i]] = args[i + 1];
        }
        HttpListener platform = Listen(options["--platform"]);
        HttpListener speech = Listen(options["--speech"]);
        Console.WriteLine("platform listening on http://127.0.0.1:" + options["--platform"] + "/");
        Console.WriteLine("speech listening on ws://127.0.0.1:" + options["--speech"] + "/");
        Task.WaitAll(Serve(platform, c => Platform(c, options["--users"], options["--log"])), Serve(speech, Speech));
    }

    private static HttpListener Listen(string port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        return listener;
    }

    private static async Task Serve(HttpListener listener, Func<HttpListenerContext, Task> handler)
    {
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            _ = Task.Run(async () =>
            {
                try
                {
                    await handler(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            });
        }
    }

    private static async Task Platform(HttpListenerContext context, string usersPath, string logPath)
    {
        HttpListenerRequest request = context.Request;
        string body = await new StreamReader(request.InputStream, Encoding.UTF8).ReadToEndAsync();
        NameValueCollection form = HttpUtility.ParseQueryString(body);
        string path = request.Url.AbsolutePath;
        object answer;
        string note;
        if (request.HttpMethod == "POST" && path == "/userLogin.html")
        {
            answer = Login(form, usersPath);
            note = "uName=" + form["uName"] + (answer is string ? " -> refused" : " -> ok");
            answer = answer is string error ? new { code = 1, msg = error } : answer;
        }
        else if (request.HttpMethod == "POST" && path == "/uploadRecordFile.html")
        {
            note = string.Join(" ", form.AllKeys.Select(k => k + "=" + form[k]));
            File.AppendAllText(logPath, note + "\n");
            answer = new { code = 0, msg = "ok" };
        }
        else
        {
            context.Response.StatusCode = 404;
            note = "-> not found";
            answer = new { code = 404, msg = "not found" };
        }
        Console.WriteLine("platform " + request.HttpMethod + " " + path + " " + note);
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer, Json));
        context.Response.ContentType = "application/json; charset=utf-8";
        await context.Response.OutputStream.WriteAsync(bytes);
        context.Response.Close();
    }

    /// <summary>
    /// The user record for a matching name and password, or the error text.
    /// </summary>
    private static object Login(NameValueCollection form, string usersPath)
    {
        foreach (string line in File.ReadAllLines(usersPath))
        {
            string[] f = line.Split('\t');
            if (line.StartsWith("#") || f.Length < 5 || f[1] != form["uName"] || f[2] != form["uPwd"])
            {
                continue;
            }
            return new
            {
                userId = int.Parse(f[0]), userName = f[1], realName = f[3], nickName = f[3], userPwd = "",
                userSex = "", telNum = "", email = "", address = f[4], pic = "", studentId = "",
                schoolId = 0, collegeId = 0, majorId = 0, classId = 0, roleId = 0, roleCode = "",
                createTime = "", loginIp = form["pubIp"] ?? "", loginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                lastUpdateTime = "", updateUid = 0, classIds = "", classes = "", status = "1", superAdmin = false,
            };
        }
        return "用户名或密码错误";
    }

    private static async Task Speech(HttpListenerContext context)
    {
        if (!context.Request.IsWebSocketRequest)
        {
            context.Response.StatusCode = 400;
            context.Response.Close();
            return;
        }
        WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        MemoryStream pcm = new MemoryStream();
        string type = null;
        string text = null;
        while (true)
        {
            MemoryStream frame = new MemoryStream();
            WebSocketMessageType kind = await Receive(socket, frame);
            if (kind == WebSocketMessageType.Close)
            {
                Console.WriteLine("speech: closed before \"end\"");
                await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                socket.Dispose();
                return;
            }
            if (kind == WebSocketMessageType.Binary)
            {
                frame.WriteTo(pcm);
                continue;
            }
            string message = Encoding.UTF8.GetString(frame.ToArray());
            if (type != null && message == "end")
            {
                break;
            }
            JsonElement header = JsonDocument.Parse(message).RootElement;
            type = header.GetProperty("type").GetString();
            text = header.TryGetProperty("text", out JsonElement t) ? t.GetString() : "";
        }
        byte[] audio = pcm.ToArray();
        int samples = audio.Length / 2;
        int frames = (samples + FrameSamples - 1) / FrameSamples;
        int voiced = 0;
        for (int start = 0; start < samples; start += FrameSamples)
        {
            int end = Math.Min(start + FrameSamples, samples);
            double sum = 0;
            for (int i = start; i < end; i++)
            {
                double x = BitConverter.ToInt16(audio, i * 2) / 32768.0;
                sum += x * x;
            }
            voiced += Math.Sqrt(sum / (end - start)) > VoicedRms ? 1 : 0;
        }
        // Unlike a pronunciation-scoring service, this score ignores the text sent in the header
        // and measures only how much of the audio is voiced. It is 5 times the voiced share of
        // frames, rounded to one decimal: 250 frames (5 s) with 150 voiced give 3.0, and no audio
        // gives 0.
        double score = frames == 0 ? 0 : Math.Round(5.0 * voiced / frames, 1);
        // For AudioToText the reply is a sentence giving the voiced and total seconds, not a
        // transcript of what was said. Every other type gets the XML score, which is marked
        // rejected only when no frame is voiced.
        string answer = type == "AudioToText"
            ? string.Format(CultureInfo.InvariantCulture, "听到 {0:0.0} 秒语音（共 {1:0.0} 秒）", voiced * 0.02, samples / 16000.0)
            : new XElement("xml_result", new XElement("read_chapter", new XElement("rec_paper", new XElement("read_chapter",
                new XAttribute("total_score", score), new XAttribute("is_rejected", voiced == 0))))).ToString(SaveOptions.DisableFormatting);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "speech {0} \"{1}\": {2:0.0} s, voiced {3:0.0} s -> {4}", type, text, samples / 16000.0, voiced * 0.02, answer));
        await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(answer)), WebSocketMessageType.Text, true, CancellationToken.None);
        while (await Receive(socket, new MemoryStream()) != WebSocketMessageType.Close)
        {
        }
        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
        socket.Dispose();
    }

    /// <summary>
    /// Reads one whole message into into and returns its kind.
    /// </summary>
    private static async Task<WebSocketMessageType> Receive(WebSocket socket, MemoryStream into)
    {
        byte[] buffer = new byte[8192];
        WebSocketReceiveResult result;
        do
        {
            result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
            into.Write(buffer, 0, result.Count);
        }
        while (!result.EndOfMessage);
        return result.MessageType;
    }
}

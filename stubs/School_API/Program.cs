// Stand-in for the school's web API: answers the app's calls from School_Data.json (read again on
// every call, path from --data), keeping Firebase IDs in memory. Bound to 127.0.0.1:5080 unless --urls
// says otherwise; routes on the path from /api/ on, whatever the host and prefix. Answers are JSON strings.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null)
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
var dataFile = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "School_Data.json");
var firebaseIds = new ConcurrentDictionary<string, string>();
var app = builder.Build();

app.Run(async context =>
{
    var path = context.Request.Path.Value ?? "";
    var at = path.IndexOf("/api/", StringComparison.OrdinalIgnoreCase);
    var route = at < 0 ? "" : path.Substring(at + 5).TrimEnd('/');
    var query = context.Request.Query;
    var data = JsonSerializer.Deserialize<School>(File.ReadAllText(dataFile));
    var parent = data.Parents.FirstOrDefault(p => p.Mobile_No == query["Email_ID"]);
    var teacher = data.Teachers.FirstOrDefault(t => t.Mobile_No == query["Mobile_No"]);
    string answer;

    if (route.StartsWith("App_Update/"))
        answer = int.TryParse(route.Substring(11), out var version) && version < data.Latest_Version ? "New_Update" : "No_Update";
    else if (route == "Log_In/Get_Parents_Log_In_Authentication")
    {
        if (parent == null || parent.Password != query["Password"])
            answer = "Invalid mobile number or password.";
        else
        {
            if (query["SaveFirebase_ID"] == "true")
                firebaseIds["parent " + parent.Mobile_No] = query["Firebase_ID"];
            answer = string.Join("?%", "Success", parent.General_Registration_No, parent.Students_Name, parent.Class, parent.Division, parent.Roll_No,
                parent.Course_Name, parent.Password, parent.Permenant_Student_ID, parent.Bus_Number, string.Join("$", parent.SMS_Groups));
        }
    }
    else if (route == "Log_In/Get_Teachers_Log_In_Authentication")
    {
        if (teacher == null || teacher.Password != query["Password"])
            answer = "Invalid mobile number or password.";
        else
        {
            if (query["SaveFirebase_ID"] == "true")
                firebaseIds["teacher " + teacher.Mobile_No] = query["Firebase_ID"];
            answer = string.Join("?%", "Success", teacher.Mobile_No, teacher.Password, teacher.Role, teacher.Access_To,
                teacher.Class_Division_Subjects, teacher.Notify, teacher.OTP, string.Join("$", teacher.SMS_Groups));
        }
    }
    else if (route == "Log_In/Get_Check_Firebase_Token_Validity_Dry_Run_for_App")
        answer = firebaseIds.Values.Contains(query["Firebase_ID"].ToString()) ? "OK" : "This Firebase ID is not registered.";
    else if (route == "Log_In/Send_Password" || route == "Log_In/Teachers_Send_Password")
    {
        var (mobile, password) = route == "Log_In/Send_Password" ? (parent?.Mobile_No, parent?.Password) : (teacher?.Mobile_No, teacher?.Password);
        if (mobile == null)
            answer = "This mobile number is not registered with the school.";
        else
        {
            Console.WriteLine("SMS to " + mobile + ": Your password is " + password);
            answer = "Your password has been sent by SMS to " + mobile + ".";
        }
    }
    else
    {
        context.Response.StatusCode = 404;
        answer = "No such call.";
    }
    await context.Response.WriteAsJsonAsync(answer);
});

app.Run();

record Parent(string Mobile_No, string Password, string General_Registration_No, string Students_Name, string Class, string Division,
    string Roll_No, string Course_Name, string Permenant_Student_ID, string Bus_Number, string[] SMS_Groups);

record Teacher(string Mobile_No, string Password, string Role, string Access_To, string Class_Division_Subjects, string Notify, string OTP, string[] SMS_Groups);

record School(int Latest_Version, Parent[] Parents, Teacher[] Teachers);

using System;
using System.Linq;
using App.Contracts;
using App.Events;
using App.Processing;

namespace App
{
    //creates the program's services and joins them
    static class AppServices
    {
        public static readonly INotifier NotifyManager = new MessageBoxNotifier();
        public static readonly FileProcessor EncryptManager = new FileProcessor();
        public static readonly IDialogService FormManager = new DialogService();
        public static readonly IUpdater UpdateManager = new AutoUpdater();
        public static readonly IConfigStore ConfigManager = new FileNamer();

        //version of the running program, as listed by the update site
        public static String GetVersion()
        {
            return typeof(AppServices).Assembly.GetName().Version.ToString();
        }
        //one point for each kind of character used, one for 8 and one for 12 characters
        public static ProcessState CheckPasswordStrength(String password)
        {
            Func<char, bool>[] kinds = { Char.IsLower, Char.IsUpper, Char.IsDigit, c => !Char.IsLetterOrDigit(c) };
            int score = kinds.Count(kind => password.Any(kind));
            if (password.Length >= 8) score++;
            if (password.Length >= 12) score++;
            if (score <= 1) return ProcessState.Infeasible;
            if (score == 2) return ProcessState.Weak;
            if (score <= 4) return ProcessState.Feasible;
            return ProcessState.Strong;
        }
    }
}

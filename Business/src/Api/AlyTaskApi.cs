/*
 * Turns the current plot into the parameter of a partial cloud nesting task
 * (AlyTaskSubmitInput.LocalParameter). LocalConvert hands the pieces over as plot text, one piece
 * per line; ImageConvert hands the same text over Base64-encoded, as an uploaded image of the plot.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Business.Api
{
    public static class AlyTaskApi
    {
        public static string LocalConvert(AlyTaskSubmitInput input, List<string> transactionList)
        {
            return string.Join("\n", transactionList ?? new List<string>());
        }

        public static string ImageConvert(AlyTaskSubmitInput input, List<string> transactionList)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(LocalConvert(input, transactionList)));
        }
    }
}

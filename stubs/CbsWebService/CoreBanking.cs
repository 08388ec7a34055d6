// Stand-in for the bank's T24 core banking system, which can't be had here: it keeps accounts and
// funds transfers in memory and answers the T24 OFS messages this project sends through the CBS middleware.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CbsWebService
{
    public class CoreBanking
    {
        private const string BalanceEnquiryHeader =
            "ACCT.BAL.ENQ,ACCOUNT.NUMBER/CURRENCY/ACCOUNT.TITLE/CATEGORY/CO.CODE/OPENING.BALANCE/ONLINE.ACTUAL.BAL";

        private class Account
        {
            public string[] Columns;
            public decimal Balance;
        }

        private class FundsTransfer
        {
            public Dictionary<string, string> Fields;
            public string Inputter;
            public bool Authorised;
        }

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, FundsTransfer> _transfers = new Dictionary<string, FundsTransfer>();
        private int _lastFtNo;
        private int _lastOutwardCcNo = 700000;

        /// <summary>
        /// Loads the accounts from a file of lines: number,currency,title,category,branch,balance
        /// </summary>
        public CoreBanking(string accountsFile)
        {
            foreach (var line in File.ReadAllLines(accountsFile).Where(l => l.Trim().Length > 0))
            {
                var columns = line.Split(',').Select(c => c.Trim()).ToArray();
                _accounts[columns[0]] = new Account { Columns = columns, Balance = ParseAmount(columns[5]) };
            }
        }

        /// <summary>
        /// Answers one OFS message: APPLICATION,VERSION/FUNCTION/PROCESS,USER/PASSWORD/COMPANY,ID,FIELD::=VALUE,...
        /// </summary>
        public string Process(string apiRefNo, string ofsMessage)
        {
            var parts = ofsMessage.Trim().Split(',');
            if (parts.Length < 4)
            {
                throw new FormatException("Not an OFS message: " + ofsMessage);
            }
            var fields = parts.Skip(4).Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(
                p => p[0].Split(':')[0],
                p => p.Length == 2 ? p[1] : throw new FormatException("Not an OFS field: " + p[0]));

            if (parts[0] == "ENQUIRY.SELECT" && parts[3] == "ACCT.BAL.ENQ")
            {
                return EnquireBalance(fields.ContainsKey("ACCOUNT.NUMBER") ? fields["ACCOUNT.NUMBER"] : string.Empty);
            }
            var options = parts[1].Split('/');
            if (parts[0] != "FUNDS.TRANSFER" || options.Length != 3 || (options[2] != "PROCESS" && options[2] != "VALIDATE"))
            {
                throw new FormatException("Unsupported OFS message: " + parts[0] + "," + parts[1]);
            }
            return Transfer(options[1], options[2], parts[2].Split('/')[0], parts[3], apiRefNo, fields);
        }

        private string Transfer(string function, string process, string user, string id, string apiRefNo,
            Dictionary<string, string> fields)
        {
            FundsTransfer transfer = null;
            if ((id.Length > 0 || function != "I") && !_transfers.TryGetValue(id, out transfer))
            {
                return Refuse(id, apiRefNo, "RECORD NOT FOUND");
            }
            if (transfer != null && transfer.Authorised)
            {
                return Refuse(id, apiRefNo, function == "A" ? "RECORD ALREADY AUTHORISED" : "LIVE RECORD NOT CHANGED");
            }

            switch (function)
            {
                case "I":
                    var record = transfer == null ? new Dictionary<string, string>() : new Dictionary<string, string>(transfer.Fields);
                    foreach (var field in fields.Where(f => f.Value.Length > 0))
                    {
                        record[field.Key] = field.Value;
                    }
                    var failure = Check(record);
                    if (failure != null)
                    {
                        return Refuse(id, apiRefNo, failure);
                    }
                    if (process == "VALIDATE")
                    {
                        return Answer(id, apiRefNo, record);
                    }
                    if (transfer == null)
                    {
                        id = "FT" + (++_lastFtNo).ToString("D8");
                        transfer = _transfers[id] = new FundsTransfer();
                    }
                    transfer.Fields = record;
                    transfer.Inputter = user;
                    return Answer(id, apiRefNo, record);
                case "A":
                    if (transfer.Inputter == user)
                    {
                        return Refuse(id, apiRefNo, "AUTHORISER CANNOT BE THE INPUTTER");
                    }
                    Post(transfer.Fields);
                    transfer.Authorised = true;
                    return Answer(id, apiRefNo, transfer.Fields) + "," + (++_lastOutwardCcNo);
                case "D":
                    _transfers.Remove(id);
                    return Answer(id, apiRefNo, transfer.Fields);
                default:
                    throw new FormatException("Unsupported OFS function: " + function);
            }
        }

        private static string Check(Dictionary<string, string> record)
        {
            if (!record.ContainsKey("DEBIT.ACCT.NO"))
            {
                return "DEBIT.ACCT.NO:1:1=INPUT MISSING";
            }
            if (!record.ContainsKey("CREDIT.ACCT.NO"))
            {
                return "CREDIT.ACCT.NO:1:1=INPUT MISSING";
            }
            decimal amount;
            if (!record.ContainsKey("DEBIT.AMOUNT")
                || !decimal.TryParse(record["DEBIT.AMOUNT"], NumberStyles.Number, CultureInfo.InvariantCulture, out amount)
                || amount <= 0)
            {
                return "DEBIT.AMOUNT:1:1=AMOUNT MUST BE ABOVE ZERO";
            }
            return null;
        }

        private void Post(Dictionary<string, string> record)
        {
            var amount = ParseAmount(record["DEBIT.AMOUNT"]);
            Account account;
            if (_accounts.TryGetValue(record["DEBIT.ACCT.NO"], out account))
            {
                account.Balance -= amount;
            }
            if (_accounts.TryGetValue(record["CREDIT.ACCT.NO"], out account))
            {
                account.Balance += amount;
            }
        }

        private string EnquireBalance(string accountNumber)
        {
            Account account;
            if (!_accounts.TryGetValue(accountNumber, out account))
            {
                return BalanceEnquiryHeader + ",\"NO RECORDS MATCHED FOR ACCOUNT.NUMBER " + accountNumber + "\"";
            }
            var columns = account.Columns.Take(6).Concat(new[] { account.Balance.ToString("F2", CultureInfo.InvariantCulture) });
            return BalanceEnquiryHeader + "," + string.Join("\t", columns.Select(c => "\"" + c + "\""));
        }

        private static string Answer(string id, string apiRefNo, Dictionary<string, string> record)
        {
            return id + "/" + apiRefNo + "/1," + string.Join(",", record.Select(f => f.Key + ":1:1=" + f.Value));
        }

        private static string Refuse(string id, string apiRefNo, string reason)
        {
            return id + "/" + apiRefNo + "/-1," + reason;
        }

        private static decimal ParseAmount(string amount)
        {
            return decimal.Parse(amount, NumberStyles.Number, CultureInfo.InvariantCulture);
        }
    }
}

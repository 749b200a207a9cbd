/*
 * Checks whether the current Windows user may write to a path by reading the file's ACL.
 * GetCurrentAccessRule finds the first write-related rule for the user or one of the user's
 * groups, and IsGotWriteAccessPermission decides from that single rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TELVEREN
{
    public static class NetUtil
    {
        /// <summary>
        /// 指定パスに対して、書き込み権限があるかチェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsGotWriteAccessPermission(string path)
        {
            FileSystemAccessRule rule = GetCurrentAccessRule(path);
            // Only the first matching rule decides: it must be Allow and include every Write bit.
            // For example, a first matching Deny rule gives false even if a later Allow rule
            // grants write.
            return rule != null && rule.AccessControlType == AccessControlType.Allow && (rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write;
        }

        /// <summary>
        /// 指定パスに対して、現在のユーザが持つ書き込みに関わるアクセスルールのうち、ACLの順で最初のものを取得する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static FileSystemAccessRule GetCurrentAccessRule(string path)
        {
            FileSecurity securityInfo = File.GetAccessControl(path);

            //ファイルに指定された全てのアクセス権限
            IEnumerable<FileSystemAccessRule> accessRules =
               securityInfo.GetAccessRules(true, true, typeof(SecurityIdentifier))
                    .OfType<FileSystemAccessRule>();
            //現在のユーザーのセキュリティ識別子
            using (WindowsIdentity currentOwner = WindowsIdentity.GetCurrent())
            {
                IEnumerable<IdentityReference> sids =
                      new[] { currentOwner.User }.Concat(currentOwner.Groups);

                //現在のユーザが有すれアクセス権限を取得
                return accessRules.FirstOrDefault(
                        rule => sids.Contains(rule.IdentityReference) && (rule.FileSystemRights & FileSystemRights.Write) != 0);
            }
        }
    }
}

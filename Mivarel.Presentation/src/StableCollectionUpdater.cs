/*
 * Replaces a list's rows in place so that bindings holding the target reference see the new
 * contents. A probe is notified before every replace.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>보드 행 컬렉션 갱신 — 참조 유지, 필요 시 <see cref="List{T}"/>.<see cref="List{T}.Capacity"/> 확장.</summary>
public static class StableCollectionUpdater
{
    /// <summary>동일 <paramref name="target"/> 참조로 행 내용만 교체한다.</summary>
    public static void Replace<T>(IList<T> target, IReadOnlyList<T> source)
    {
        ArgumentNullException.ThrowIfNull(target);
        ArgumentNullException.ThrowIfNull(source);
        BoardShellActivateProbe.NotifyReplace();
        if (target is List<T> typed)
        {
            typed.Clear();
            // Capacity is raised before adding so a large source grows the list once. Capacity
            // never shrinks here, so a list keeps its largest size.
            if (source.Count > typed.Capacity)
                typed.Capacity = source.Count;
            switch (source)
            {
                case T[] arr:
                    typed.AddRange(arr);
                    break;
                case List<T> src:
                    typed.AddRange(src);
                    break;
                default:
                    typed.AddRange(source);
                    break;
            }

            return;
        }

        // Targets that are not List<T> are cleared and refilled by index in source order.
        target.Clear();
        for (var i = 0; i < source.Count; i++)
            target.Add(source[i]);
    }
}

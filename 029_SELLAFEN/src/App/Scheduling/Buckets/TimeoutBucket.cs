/*
 * Keeps one slot of a hashed timing wheel as a doubly linked list of WheelTimeout entries, using
 * the next, previous and bucket fields each entry carries. Add appends at the tail and records the
 * bucket on the entry. ExpireTimeouts walks the list on each pass: it counts down rounds, fires
 * due entries and drops cancelled ones through Unlink, which also lowers the timer's pending
 * count. CollectExpired instead drains every entry through PollTimeout, which clears the links but
 * leaves the pending count untouched.
 */
using System;
using System.Collections.Generic;
using App.Scheduling.Wheel;
using SELLAFEN;

namespace App.Scheduling.Buckets {
    internal sealed class TimeoutBucket {
        private WheelTimeout head;
        private WheelTimeout tail;

        public void Add(WheelTimeout timeout) {
            timeout.bucket = this;
            if (head == null) {
                head = tail = timeout;
                return;
            }
            tail.next = timeout;
            timeout.previous = tail;
            tail = timeout;
        }

        /// <summary>
        /// next is read before anything else because Unlink clears the entry's links, and Unlink's
        /// return value replaces it when the entry leaves. A timeout with 2 remaining rounds goes
        /// to 1, then 0, and expires on the third pass.
        /// </summary>
        internal void ExpireTimeouts(long deadline) {
            WheelTimeout timeout = head;
            while (timeout != null) {
                WheelTimeout next = timeout.next;
                if (timeout.remainingRounds <= 0) {
                    // A cancelled entry that has reached zero rounds also lands here, and Expire's
                    // state check then runs nothing.
                    next = Unlink(timeout);
                    if (timeout.deadline <= deadline) {
                        timeout.Expire();
                    } else {
                        // The entry is already unlinked when this throws, and the rest of the list
                        // is not visited.
                        throw new InvalidOperationException(string.Format("Timeout deadline {0} is later than the wheel deadline {1}", timeout.deadline, deadline));
                    }
                } else if (timeout.Cancelled) {
                    next = Unlink(timeout);
                } else {
                    timeout.remainingRounds--;
                }
                timeout = next;
            }
        }

        internal WheelTimeout Unlink(WheelTimeout timeout) {
            WheelTimeout next = timeout.next;
            if (timeout.previous != null) {
                timeout.previous.next = next;
            }
            if (timeout.next != null) {
                timeout.next.previous = timeout.previous;
            }
            // Head and tail are checked separately because the entry may be either one, both when
            // it is the only entry, or neither.
            if (timeout == head) {
                if (timeout == tail) {
                    tail = null;
                    head = null;
                } else {
                    head = next;
                }
            } else if (timeout == tail) {
                tail = timeout.previous;
            }
            timeout.previous = null;
            timeout.next = null;
            timeout.bucket = null;
            timeout.timer.DecrementPendingCount();
            return next;
        }

        internal void CollectExpired(ISet<Timeout> set) {
            while (true) {
                WheelTimeout timeout = PollTimeout();
                if (timeout == null) {
                    return;
                }
                if (!timeout.Expired && !timeout.Cancelled) {
                    set.Add(timeout);
                }
            }
        }

        private WheelTimeout PollTimeout() {
            WheelTimeout first = head;
            if (first == null) {
                return null;
            }
            WheelTimeout next = first.next;
            if (next == null) {
                tail = head = null;
            } else {
                head = next;
                next.previous = null;
            }
            first.next = null;
            first.previous = null;
            first.bucket = null;
            return first;
        }
    }
}

namespace system.task2 { }

PPP00000001,NAME stand-in sample pattern (cloud API stand-in data, for tests and local runs)
PP1P1)
PP2 0,0
200,0
220,120
0,140
0,0
PP2
PP1P1)
PP2 300,0
500,0
520,120
300,140
300,0
PP2
